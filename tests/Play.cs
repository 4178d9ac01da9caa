using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts afresh from scene 0, as the host starts the game.</summary>
public abstract class Play
{
    protected Play() => Game.Launch();

    protected static GameManager Manager => GameManager.instance;
    protected static BoardManager Board => Manager.GetComponent<BoardManager>();
    protected static Player Hero => GameObject.Find("Main Player").GetComponent<Player>();
    protected static Vector3 HeroAt => Hero.transform.position;

    protected static string Run(string line) => Game.Run(line);

    /// <summary>Main menu, start, and past the transition screen, with no enemies left about.</summary>
    protected static void StartPlaying()
    {
        Run("wait 4");
        Run("click start");
        Run("wait 5.1");
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            Object.Destroy(enemy);
        Engine.Frame();
    }

    /// <summary>Puts a copy of a board prefab on the board, as BoardManager does.</summary>
    protected static GameObject Spawn(GameObject prefab, float x, float y)
    {
        var thing = (GameObject)Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity);
        thing.transform.SetParent(GameObject.Find("BoardManager").transform);
        return thing;
    }

    /// <summary>Puts the player on a tile, standing still.</summary>
    protected static void PutHero(Vector3 at)
    {
        Hero.transform.position = at;
        Hero.pos = at;
    }

    /// <summary>A boulder hits the player with 5 health left.</summary>
    protected static void LastHit()
    {
        Manager.playerHealth = 5;
        Spawn(Board.enemiesCave[1].enemyPrefab.GetComponent<SpawnProjectile>().projectilePrefab, HeroAt.x, HeroAt.y);
        Run("wait 0.1");
    }
}
