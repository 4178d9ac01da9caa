/*
 * Flow tests drive the game between screens with Run commands and check the screen text that Run
 * returns. They cover the portal to the next sub-world or world, the ending back to the main menu,
 * death, a revive, restart, the menu and quit. Manager fields are set directly to jump to a late
 * world.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTest : Play
{
    /// <summary>Steps on the exit button, then into the portal it opens.</summary>
    static string ThroughPortal()
    {
        // Single throws unless exactly one exit button exists; the frame between the two steps
        // lets the portal appear before the hero is moved onto it.
        PutHero(GameObject.FindGameObjectsWithTag("ExitButton").Single().transform.position);
        Engine.Frame();
        PutHero(GameObject.FindGameObjectsWithTag("Exit").Single().transform.position);
        return Run("wait 0.6");
    }

    [Fact]
    public void ExitButtonOpensThePortalToTheNextSubWorld()
    {
        StartPlaying();
        GameObject button = GameObject.FindGameObjectsWithTag("ExitButton").Single();
        PutHero(button.transform.position);
        Assert.Contains("PortalIcon: 1.00", Run("wait 0.1"));
        // The button's collider is switched off once it has been used.
        Assert.False(button.GetComponent<CircleCollider2D>().enabled);
        Vector3 portal = GameObject.FindGameObjectsWithTag("Exit").Single().transform.position;
        // The portal lies on the first ring inside the walls, where x or y is 1 or 10.
        Assert.True(portal.x == 1f || portal.y == 1f || portal.x == 10f || portal.y == 10f);
        PutHero(portal);
        string screen = Run("wait 0.6");
        Assert.Contains("showing: WorldTransitionCanvas", screen);
        Assert.Contains("World: WORLD 1-2", screen);
        // Sub-world 1-2 draws 16 map rows, where the first sub-world in PlayTest draws 12.
        Assert.Equal(16, screen.Split('\n').Count(l => l.StartsWith("  #")));
        Assert.DoesNotContain("PortalIcon", screen);
    }

    [Fact]
    public void AfterSubWorldFiveComesTheNextWorldWithScaledEnemies()
    {
        StartPlaying();
        Manager.subWorld = 5;
        Manager.playerLevel = 3;
        Assert.Contains("World: WORLD 2-1", ThroughPortal());
        // With player level 3, the new world's enemy levels become 5, 7 and 10, and the enemies
        // placed at once sit at enemyOneLevel or one below.
        Assert.Equal((5, 7, 10), (Manager.enemyOneLevel, Manager.enemyTwoLevel, Manager.enemyThreeLevel));
        Assert.All(GameObject.FindGameObjectsWithTag("Enemy"), e => Assert.InRange(e.GetComponent<Enemy>().enemyLevel, 4, 5));
        string screen = Run("wait 5.1");
        Assert.Contains("PlanetCave: 1.00", screen);
        Assert.Contains("Music: worldTwoSong", screen);
        Assert.True(GameObject.Find("BackgroundCave") && GameObject.Find("Fireflies") && !GameObject.Find("BackgroundForest"));
    }

    [Fact]
    public void PastWorldFiveFiveTheEndingRollsBackToTheMainMenu()
    {
        StartPlaying();
        Manager.world = 5;
        Manager.subWorld = 5;
        string screen = ThroughPortal();
        Assert.Contains("EndGameCanvas", screen);
        Assert.Contains("Level: 1", screen);
        // Times count from the portal: the credits show by 15 s, the logo 49.5 s after that, and
        // the main menu 3.5 s later.
        Assert.Contains("showing: EndCredits", Run("wait 15"));
        Transform roll = GameObject.Find("CreditsRoll").transform;
        float y = roll.position.y;
        Assert.Contains("Music: endCreditsSong", Run("wait 1"));
        Assert.True(roll.position.y > y);
        Assert.Contains("showing: StudioLogoCanvas", Run("wait 48.5"));
        Assert.Contains("showing: MainMenuCanvas", Run("wait 3.5"));
    }

    [Fact]
    public void DeathShowsTheYouDiedScreenWithTheStats()
    {
        StartPlaying();
        // The death screen is not up 1.6 s after the last hit, but it is by 2.2 s.
        LastHit();
        Assert.DoesNotContain("YouDiedMenuCanvas", Run("wait 1.5"));
        string screen = Run("wait 0.6");
        foreach (string shown in new[] { "YouDiedMenuCanvas", "YouDiedText: His journey ended on World 1 - 1",
            "Level: 1", "Time: 00:00:07", "Kills: 0", "Hits: 1", "Minirls: 0", "Powerups: 0" })
            Assert.Contains(shown, screen);
        float timer = Manager.statSpeedrunTimer;
        Run("wait 1");
        // The speedrun timer stops once the player has died.
        Assert.Equal(timer, Manager.statSpeedrunTimer);
    }

    [Fact]
    public void AReviveRestoresHealth()
    {
        StartPlaying();
        Manager.playerRevives = 1;
        LastHit();
        // The revive is used up and refills health to 100, so no death screen follows.
        Assert.Equal((0, 100), (Manager.playerRevives, Manager.playerHealth));
        Assert.DoesNotContain("YouDiedMenuCanvas", Run("wait 3"));
    }

    [Fact]
    public void RestartBeginsAFreshSessionAtWorldOneOne()
    {
        StartPlaying();
        Manager.world = 3;
        Player before = Hero;
        LastHit();
        Run("wait 2");
        string screen = Run("click restart");
        Assert.Contains("showing: WorldTransitionCanvas", screen);
        Assert.Contains("World: WORLD 1-1", screen);
        Assert.DoesNotContain("YouDied", screen);
        // before == null holds once the old Player is destroyed, because a destroyed object
        // compares equal to null; the new hero stands on (1, 1).
        Assert.True(before == null && HeroAt == new Vector3(1f, 1f, 0f));
        Assert.True(Manager.gameSessionActive && Manager.playerAlive);
    }

    [Fact]
    public void MenuThenQuit()
    {
        StartPlaying();
        LastHit();
        Run("wait 2");
        Assert.Contains("showing: StudioLogoCanvas, GuiCoreCanvas", Run("click menu"));
        Assert.Contains("showing: MainMenuCanvas, GuiCoreCanvas", Run("wait 3.5"));
        Assert.False(Manager.gameSessionActive);
        Run("click quit");
        // Application.Quit only sets Engine.QuitRequested, which is what this checks.
        Assert.True(Engine.QuitRequested);
    }
}
