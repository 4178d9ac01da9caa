/*
 * Board tests bring the game to play through Play, put copies of BoardManager's item, enemy,
 * projectile and trap prefabs on chosen tiles, then advance single frames or timed waits and check
 * GameManager's fields, tagged objects and transforms. The hero starts on tile (1, 1), so anything
 * spawned there meets the player on the next frame. Prefabs are taken by their index in
 * BoardManager's lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BoardTest : Play
{
    /// <summary>
    /// Takes the first entry with that itemName across the four lists in order; First throws when
    /// none matches, so a misspelt kind fails the test instead of spawning nothing.
    /// </summary>
    static GameObject ItemPrefab(string kind) => Board.itemConsumables.Concat(Board.itemBuffs).Concat(Board.itemUppers)
        .Concat(Board.itemRare).First(t => t.itemName == kind).itemPrefab;

    /// <summary>
    /// Drops the item on the hero's tile and runs one frame, so the pickup has happened before the
    /// caller's asserts.
    /// </summary>
    static GameObject Pick(string kind)
    {
        GameObject item = Spawn(ItemPrefab(kind), 1f, 1f);
        Engine.Frame();
        return item;
    }

    /// <summary>
    /// The level is set before the frame in which the enemy touches the hero, so contact is judged
    /// at that level.
    /// </summary>
    static Enemy Meet(int level)
    {
        var enemy = Spawn(Board.enemiesForest[0].enemyPrefab, 1f, 1f).GetComponent<Enemy>();
        enemy.enemyLevel = level;
        Engine.Frame();
        return enemy;
    }

    [Fact]
    public void EachItemKindDoesItsJob()
    {
        StartPlaying();
        GameObject minirls = Pick("Minirls");
        Assert.Equal((10, 1), (Manager.playerMinirls, Manager.statTotalMinirls));
        // From 60 the first pack gives 85, which is 25 more; the second would reach 110 and is
        // held at 100.
        Manager.playerHealth = 60;
        Pick("HealthPack");
        Assert.Equal(85, Manager.playerHealth);
        Pick("HealthPack");
        Assert.Equal(100, Manager.playerHealth);
        Pick("SpeedBuff");
        Assert.Equal(5f, Manager.playerSpeed);
        Pick("HealthUp");
        Assert.Equal((125, 125), (Manager.playerHealthBase, Manager.playerHealth));
        // Speed is still buffed here; after the 5.1 s wait below, the buff is over and speed is
        // back at the new base of 3.5.
        Pick("SpeedUp");
        Assert.Equal((3.5f, 4.5f), (Manager.playerSpeedBase, Manager.playerSpeed));
        Pick("LevelUp");
        Pick("Shield");
        Pick("Revive");
        Assert.Equal((2, 1, 1), (Manager.playerLevel, Manager.playerShields, Manager.playerRevives));
        // x runs from 3 to 8, so six enemies stand on row 10, away from the hero.
        for (int x = 3; x < 9; x++)
            Spawn(Board.enemiesForest[0].enemyPrefab, x, 10f);
        // Minirls go from 10 to 25, and exactly one Enemy-tagged object should be left after the
        // wait.
        Pick("Bomb");
        Assert.Equal(25, Manager.playerMinirls);
        Run("wait 5.1");
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Equal(3.5f, Manager.playerSpeed);
        Assert.Equal(9, Manager.StatTotalPowerups);
        Assert.False(minirls.activeSelf);
    }

    [Fact]
    public void MinirlsPastTheAmountGiveOneLevelAFrame()
    {
        StartPlaying();
        // 250 minirls turn into levels one per frame, at 100 each: one frame gives level 2 with
        // 150 left and health refilled to 100, and two more frames leave level 3 with 50, too few
        // for another level.
        Manager.playerHealth = 40;
        Manager.playerMinirls = 250;
        Engine.Frame();
        Assert.Equal((2, 150, 100), (Manager.playerLevel, Manager.playerMinirls, Manager.playerHealth));
        Engine.Frame();
        Engine.Frame();
        Assert.Equal((3, 50), (Manager.playerLevel, Manager.playerMinirls));
    }

    [Fact]
    public void EnemyContactHurtsOrRewardsByLevelAndTheEnemyDies()
    {
        StartPlaying();
        var far = Spawn(Board.enemiesForest[0].enemyPrefab, 5f, 10f).GetComponent<Enemy>();
        Assert.InRange(far.enemyLevel, Manager.enemyOneLevel - 1, Manager.enemyOneLevel);
        Assert.Equal(far.enemyLevel.ToString(), far.enemyLevelText.text);
        // At player level 1 a level-4 enemy costs 30 health; with a shield the same hit only uses
        // up the shield; at player level 5 a level-3 enemy gives 10 minirls instead.
        Meet(4);
        Assert.Equal((70, 1), (Manager.playerHealth, Manager.statTotalHits));
        Manager.playerShields = 1;
        Meet(4);
        Assert.Equal((70, 0), (Manager.playerHealth, Manager.playerShields));
        Manager.playerLevel = 5;
        Meet(3);
        Assert.Equal((70, 10), (Manager.playerHealth, Manager.playerMinirls));
        Meet(5);
        // At equal levels the outcome is either 10 health lost or 10 minirls gained, never both,
        // hence the exclusive or.
        Assert.True(Manager.playerHealth == 60 ^ Manager.playerMinirls == 20);
        Assert.Equal(4, Manager.statTotalKills);
        Run("wait 3.1");
        Assert.Equal(new[] { far.gameObject }, GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void EnemiesMoveTheirWayWithinTheMap()
    {
        StartPlaying();
        var roam = Spawn(Board.enemiesForest[0].enemyPrefab, 5f, 10f).transform;
        var upDown = Spawn(Board.enemiesForest[1].enemyPrefab, 10f, 5f).transform;
        var leftRight = Spawn(Board.enemiesCave[0].enemyPrefab, 7f, 10f).transform;
        var chase = Spawn(Board.enemiesSnow[0].enemyPrefab, 10f, 1f).transform;
        var ghost = Spawn(Board.enemiesCave[2].enemyPrefab, 6f, 6f).transform;
        var blink = Spawn(Board.enemiesSnow[2].enemyPrefab, 1f, 10f).transform;
        Transform wing = upDown.Find("WingLeft");
        float flap = wing.localScale.x;
        Run("wait 0.15");
        Assert.NotEqual(flap, wing.localScale.x);
        Run("wait 2");
        // Vector3 != is true only when the enemy has moved more than 1e-5 from where it started.
        Assert.True(roam.position != new Vector3(5f, 10f, 0f));
        Assert.True(upDown.position.x == 10f && upDown.position.y != 5f);
        Assert.True(leftRight.position.y == 10f && leftRight.position.x != 7f);
        Assert.True(chase.position.y == 1f && chase.position.x < 9.5f);
        Assert.Equal(0.75f, ghost.Find("EnemyAvatar").GetComponent<SpriteRenderer>().color.a);
        Run("wait 20");
        Assert.InRange(blink.position.x, 2f, 9f);
        foreach (Transform enemy in new[] { roam, upDown, leftRight, ghost, blink })
        {
            Assert.InRange(enemy.position.x, 0f, 11f);
            Assert.InRange(enemy.position.y, 0f, 11f);
        }
    }

    [Fact]
    public void ProjectilesHurtOrPutThePlayerToSleep()
    {
        StartPlaying();
        var boulder = Spawn(Board.enemiesCave[1].enemyPrefab.GetComponent<SpawnProjectile>().projectilePrefab, 1f, 1f);
        Engine.Frame();
        Assert.Equal(95, Manager.playerHealth);
        // == null is also true for a destroyed object, so the boulder is expected to be gone after
        // its hit.
        Assert.True(boulder == null);
        Spawn(Board.enemiesForest[2].enemyPrefab.GetComponent<SpawnProjectile>().projectilePrefab, 1f, 1f);
        Engine.Frame();
        Run("press right");
        Run("wait 1.5");
        // While asleep, the hero ignores the held right press for 1.5 s and takes no damage; 1 s
        // later the same press moves it.
        Assert.True(HeroAt == new Vector3(1f, 1f, 0f) && Manager.playerHealth == 95, "asleep");
        Run("wait 1");
        Assert.True(HeroAt.x > 1f, "awake");
        Run("release");
        Spawn(Board.enemiesCave[1].enemyPrefab, 5f, 10f);
        Run("wait 5.1");
        GameObject shot = GameObject.Find("Boulder(Clone)");
        Assert.NotNull(shot);
        Run("wait 5.1");
        Assert.True(shot == null);
    }

    [Fact]
    public void TrapsHurtTeleportFreezeAndSpin()
    {
        StartPlaying();
        Spawn(Board.traps[0].trapPrefab, 1f, 1f);
        Run("wait 0.1");
        Assert.Equal(95, Manager.playerHealth);
        Run("wait 1");
        // The trap under the hero takes 5 health at once and 5 more within the next second.
        Assert.Equal(90, Manager.playerHealth);
        PutHero(new Vector3(2f, 1f, 0f));
        Run("wait 2");
        Assert.Equal(90, Manager.playerHealth);
        Spawn(Board.traps[2].trapPrefab, 2f, 1f);
        Engine.Frame();
        Assert.Equal(1f, Manager.playerSpeed);
        Run("wait 5.1");
        Assert.Equal(3f, Manager.playerSpeed);
        Spawn(Board.traps[1].trapPrefab, 3f, 1f);
        PutHero(new Vector3(3f, 1f, 0f));
        Engine.Frame();
        Assert.InRange(HeroAt.x, 2f, 9f);
        Assert.InRange(HeroAt.y, 2f, 9f);
        Assert.True(Hero.pos == HeroAt);
        var wheel = Spawn(Board.traps[4].trapPrefab, 8f, 10f).transform;
        Run("wait 1");
        // Rotate only adds to eulerAngles and never wraps them, so a wheel turning the negative
        // way can show z below -100.
        Assert.True(wheel.eulerAngles.z < -100f);
    }
}
