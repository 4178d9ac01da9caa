/*
 * Play tests cover starting a session, tile-by-tile touch movement, the HUD, the tutorial menu and
 * the help hint. They read the screen from Run or Game.Screen and the game's state from
 * GameManager. Each test begins from a fresh launch, and most reach play through StartPlaying.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTest : Play
{
    [Fact]
    public void StartResetsTheSessionAndBuildsWorldOneOne()
    {
        Run("wait 4");
        // Level and kills are changed before start, so the asserts show that start resets them.
        Manager.playerLevel = 4;
        Manager.statTotalKills = 7;
        string screen = Run("click start");
        // The sub-world fill of 0.20 is one of five sub-worlds.
        foreach (string shown in new[] { "showing: WorldTransitionCanvas, GuiCoreCanvas", "WorldProgressFill: 0.16",
            "SubWorldProgressFill: 0.20", "WorldText: World 1", "World: WORLD 1-1", "PlayerLevel: 1", "HealthBar: 1.00" })
            Assert.Contains(shown, screen);
        Assert.Equal(0, Manager.statTotalKills);
        // Map rows are the screen lines that begin with two spaces and '#'; with the hero '@' on
        // tile (1, 1) in row 10 of 12, rows run from the top of the map down.
        string[] rows = screen.Split('\n').Where(l => l.StartsWith("  #")).Select(l => l.Trim()).ToArray();
        Assert.Equal(12, rows.Length);
        Assert.All(rows, row => Assert.Equal(12, row.Length));
        Assert.Equal("############", rows[0]);
        Assert.Equal("#@", rows[10][..2]);
        Assert.Equal('E', rows[1][10]);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Enemy").Length, 1, 3);
        Assert.DoesNotContain("WorldTransitionCanvas", Run("wait 5"));
    }

    [Fact]
    public void TouchControlsMoveOneTileAStepOntoWalkableTilesOnly()
    {
        Run("wait 4");
        Run("click start");
        Run("press right");
        Run("wait 1");
        // A step pressed during the transition screen is ignored.
        Assert.True(HeroAt == new Vector3(1f, 1f, 0f), "no step during the transition");
        Run("release");
        StartPlaying();
        Run("press right");
        Run("release");
        Run("wait 1");
        // A press and release gives exactly one tile, even after a second of waiting.
        Assert.True(HeroAt == new Vector3(2f, 1f, 0f));
        Run("press down");
        Run("wait 1");
        Run("release");
        // Row 0 is wall, so holding down for a second leaves the hero where it was.
        Assert.True(HeroAt == new Vector3(2f, 1f, 0f), "the border isn't walkable");
        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        // The camera is allowed 0.1 of slack on each axis around the hero's tile.
        Assert.True(Mathf.Abs(camera.x - 2f) < 0.1f && Mathf.Abs(camera.y - 1f) < 0.1f, camera.ToString());
        Assert.True(GameObject.Find("BackgroundForest") && !GameObject.Find("BackgroundCave"));
        Assert.Contains("PlanetForest: 1.00", Game.Screen());
    }

    [Fact]
    public void HudFollowsTheGameManager()
    {
        StartPlaying();
        Manager.playerRevives = 2;
        Manager.playerShields = 1;
        Manager.playerSpeed = 5f;
        Manager.playerHealth = 50;
        Manager.playerMinirls = 25;
        Assert.DoesNotContain("PortalIcon", Game.Screen());
        // The portal icon appears only after portalActive is set and a frame has passed.
        Manager.portalActive = true;
        string screen = Run("wait 0.1");
        foreach (string shown in new[] { "Revives: 2", "Shields: 1", "Speed: 3", "HealthBar: 0.50", "MinirlBar: 0.25", "PortalIcon: 1.00" })
            Assert.Contains(shown, screen);
    }

    [Fact]
    public void TutorialMenuTogglesAndSwitchesTabs()
    {
        Run("wait 4");
        // The tab command answers with a message while the tutorial menu is closed.
        Assert.Equal("The tutorial menu isn't showing.", Run("tab 1"));
        Assert.Contains("TutorialMenuCanvas", Run("click help"));
        Assert.Contains("ItemStatus: Items and status", Run("tab 1"));
        Assert.Contains("Controls: Controls", Run("tab 2"));
        string screen = Run("tab 0");
        Assert.Contains("Gameplay: Gameplay", screen);
        Assert.DoesNotContain("Controls: Controls", screen);
        Assert.DoesNotContain("TutorialMenuCanvas", Run("click help"));
        StartPlaying();
        Assert.Contains("TutorialMenuCanvas", Run("key escape"));
        Assert.DoesNotContain("TutorialMenuCanvas", Run("key escape"));
    }

    [Fact]
    public void NeedHelpHintShowsThenHides()
    {
        // The help hint is up 14 s after launch and gone 1.5 s later.
        Assert.Contains("NeedHelp:", Run("wait 14"));
        Assert.DoesNotContain("NeedHelp:", Run("wait 1.5"));
    }
}
