/*
 * Drives the game with scripted waits, clicks and frames, then checks the music name shown on
 * screen and the audio manager's sources: the music going from menu to world and back, pitch
 * variation on enemy hits, and effects staying silent until play starts.
 */
using UnityEngine;
using Xunit;

public class SoundTest : Play
{
    static AudioManager Audio => AudioManager.instance;
    /// <summary>
    /// Takes the screen text between "Music: " and the next newline.
    /// </summary>
    static string Music => Game.Screen().Split("Music: ")[1].Split('\n')[0];

    [Fact]
    public void MusicFromLaunchThroughAStartToADeath()
    {
        Run("wait 0.5");
        Assert.Equal("mainMenuSong", Music);
        Run("wait 3.5");
        Run("click start");
        // The world song stays paused while the transition effect plays on sfxHank.
        Assert.Equal("worldOneSong (paused)", Music);
        Assert.True(Audio.sfxHank.isPlaying && Audio.sfxHank.clip.name == "soundWorldTransition");
        Run("wait 5.1");
        Assert.Equal("worldOneSong", Music);
        LastHit();
        Run("wait 2.1");
        Assert.Equal("mainMenuSong", Music);
    }

    [Fact]
    public void PlaySingleVariesThePitchOfTheSourceItPlaysOn()
    {
        StartPlaying();
        var enemy = Spawn(Board.enemiesForest[0].enemyPrefab, 1f, 1f).GetComponent<Enemy>();
        enemy.enemyLevel = 0;
        Engine.Frame();
        Assert.True(Audio.sfxEnemySource.isPlaying && Audio.sfxEnemySource.clip.name == "enemyHit");
        Assert.InRange(Audio.sfxEnemySource.pitch, 0.9f, 1.1f);
        // A pitch of exactly 1 would mean no variation; sfxHank staying at 1 shows that only the
        // playing source changed.
        Assert.NotEqual(1f, Audio.sfxEnemySource.pitch);
        Assert.Equal(1f, Audio.sfxHank.pitch);
    }

    [Fact]
    public void EffectsAreMutedOutsideASession()
    {
        var clip = new AudioClip { name = "beep" };
        Run("wait 4");
        Audio.PlaySingle(false, clip, 4);
        Assert.False(Audio.sfxStatus.isPlaying);
        StartPlaying();
        Audio.PlaySingle(false, clip, 4);
        Assert.True(Audio.sfxStatus.isPlaying && Audio.sfxStatus.clip == clip);
    }
}
