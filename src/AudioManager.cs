/*
 * Keeps a single persistent audio object that sends music and sound effects to separate
 * AudioSources. PlayMusic picks a song by index and skips the call if that index is already
 * playing. PlayLevelTransitionSound pauses the music while a transition clip plays on the Hank
 * source for GameManager's delay. PlaySingle and RandomizeSfx play clips on a chosen source, with
 * optional pitch jitter. Every frame, Update mutes sound effects whenever GameManager reports no
 * active session, so GameManager.instance must exist while this object runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class AudioManager : MonoBehaviour {
    /// <summary>
    /// The first AudioManager to run Awake claims this field; any later copy destroys its own
    /// GameObject.
    /// </summary>
    public static AudioManager instance = null;

    public AudioSource musicSource;
    public AudioSource sfxEnemySource;
    public AudioSource sfxEnemyPoofSource;
    public AudioSource sfxProjectile;
    public AudioSource sfxHank;
    public AudioSource sfxStatus;

    public AudioClip mainMenuSong;
    public AudioClip worldOneSong;
    public AudioClip worldTwoSong;
    public AudioClip worldThreeSong;
    public AudioClip worldFourSong;
    public AudioClip worldFiveSong;
    public AudioClip endCreditsSong;
    public AudioClip soundWorldTransition;

    bool muteMusic = false;
    bool muteSfx = false;
    int cacheIndex = -2;
    /// <summary>
    /// World of the last transition played; it starts at 0, so a first transition call with any
    /// world other than 0 plays.
    /// </summary>
    int cacheWorld;
    /// <summary>
    /// Bounds for pitch jitter, shared by PlaySingle and RandomizeSfx.
    /// </summary>
    float lowPitchRange = 0.9f;
    float highPitchRange = 1.1f;

    void Awake(){
        if (instance == null) {
            instance = this;
        } else if (instance != this) {
            Destroy(this.gameObject);
        }
        // Keeps the surviving manager across scene loads, so music and the cached indices carry
        // over between levels.
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
        if (GameManager.instance.gameSessionActive == true ) {
            this.muteSfx = false;
        } else {
            this.muteSfx = true;
        }
    }

    public void PlayMusic(int index) {
        // Replaying the index already playing is skipped so the song does not restart. cacheIndex
        // starts at -2, an index nothing passes, so the first song always plays.
        if ( this.muteMusic != true && index != cacheIndex ){
            // Indices 0 to 5 select the menu song and the five world songs; any other value, such
            // as 6 or -1, plays the end credits song.
            switch(index){
                case 0:
                    musicSource.clip = mainMenuSong;
                    break;
                case 1:
                    musicSource.clip = worldOneSong;
                    break;
                case 2:
                    musicSource.clip = worldTwoSong;
                    break;
                case 3:
                    musicSource.clip = worldThreeSong;
                    break;
                case 4:
                    musicSource.clip = worldFourSong;
                    break;
                case 5:
                    musicSource.clip = worldFiveSong;
                    break;
                default:
                    musicSource.clip = endCreditsSong;
                    break;
            }
            musicSource.Play();
            this.cacheIndex = index;
        }
    }

    public void StopMusic() {
        musicSource.Stop();
    }

    /// <summary>
    /// Runs as a coroutine and plays only when world differs from cacheWorld. Example: cacheWorld 1
    /// and a call with 2 pauses music, plays the clip, waits, unpauses and stores 2, so a repeat
    /// call with 2 does nothing. Passing -1 leaves the music paused, and a later call with world 1
    /// is then skipped.
    /// </summary>
    public IEnumerator PlayLevelTransitionSound(int world) {
        if (world == 1 && this.cacheWorld == -1) {
            yield break;
        }
        if (world != this.cacheWorld) {
            musicSource.Pause();
            sfxHank.clip = soundWorldTransition;
            // The pitch is reset because PlaySingle on channel 3 and RandomizeSfx can leave a
            // random pitch on this source.
            sfxHank.pitch = 1f;
            sfxHank.Play();
            yield return new WaitForSeconds(GameManager.instance.worldTransitionDelay);
            if (world != -1) {
                musicSource.UnPause();
            }
            // The cache is written only after the wait, so another call made during the wait plays
            // the transition again.
            this.cacheWorld = world;
        }
    }

    public void PlaySingle(bool randomizePitch, AudioClip clip, int channel) {
        if (this.muteSfx == false) {
            AudioSource sfxSource;
            // Channels 0 to 4 select a dedicated source; any other number falls back to the enemy
            // source.
            switch(channel){
                case 0 :
                    sfxSource = sfxEnemySource;
                    break;
                case 1 :
                    sfxSource = sfxEnemyPoofSource;
                    break;
                case 2 :
                    sfxSource = sfxProjectile;
                    break;
                case 3 :
                    sfxSource = sfxHank;
                    break;
                case 4 :
                    sfxSource = sfxStatus;
                    break;
                default:
                    sfxSource = sfxEnemySource;
                    break;
            }

            // Pitch is randomized in 0.9 to 1.1 on the chosen source.
            if (randomizePitch == true) {
                float randomPitch = UnityEngine.Random.Range(this.lowPitchRange, this.highPitchRange);
                sfxSource.pitch = randomPitch;
            }

            // When randomizePitch is false, the source keeps whatever pitch it was last given.
            sfxSource.clip = clip;
            sfxSource.Play();
        }
    }

    public void RandomizeSfx(bool randomizePitch, params AudioClip[] clips) {
        if (this.muteSfx == false) {
            if (randomizePitch == true) {
                float randomPitch = UnityEngine.Random.Range(this.lowPitchRange, this.highPitchRange);
                this.sfxHank.pitch = randomPitch;
            }

            // The integer Range excludes its maximum, so the index runs from 0 to Length-1; at
            // least one clip must be passed.
            int randomIndex = UnityEngine.Random.Range(0, clips.Length);
            this.sfxHank.clip = clips[randomIndex];
            this.sfxHank.Play();
        }
    }
}
