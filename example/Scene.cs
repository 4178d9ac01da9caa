// Scene 0 and the prefabs, built in code: what the Unity player would load from the project's
// scene and prefab files, which are not written here. Names, tags, components and inspector values
// are the ones the scripts look up; the art is blank (no sprites) and the clips are silent.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    static readonly string[] Worlds = { "Forest", "Cave", "Snow", "Space", "Fire" };

    public static void Build()
    {
        var camera = Node("Main Camera", null);
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraController>();
        camera.AddComponent<Loader>().gameManager = GameManagerPrefab();
        foreach (string world in Worlds)
            Node("Background" + world, camera).AddComponent<SpriteRenderer>();
        var details = Node("ForegroundDetails", camera).AddComponent<ForegroundDetails>();
        details.fireflies = Node("Fireflies", details.gameObject);
        details.snow = Node("Snow", details.gameObject);
        details.embers = Node("Embers", details.gameObject);

        NewCanvas("StudioLogoCanvas");

        var mainMenu = NewCanvas("MainMenuCanvas");
        NewButton("StartButton", mainMenu);
        NewButton("QuitButton", mainMenu);
        NewButton("HelpButton", mainMenu);

        var transition = Node("WorldTransition", NewCanvas("WorldTransitionCanvas")).AddComponent<WorldTransition>();
        transition.worldProgressFill = Bar("WorldProgressFill", transition.gameObject).gameObject;
        transition.subWorldProgressBar = Node("SubWorldProgressBar", transition.gameObject);
        transition.subWorldProgressFill = Bar("SubWorldProgressFill", transition.subWorldProgressBar).gameObject;
        transition.worldText = Label("WorldText", transition.gameObject).gameObject;

        var tutorialCanvas = NewCanvas("TutorialMenuCanvas");
        var tutorial = Node("TutorialMenu", tutorialCanvas).AddComponent<TutorialMenu>();
        tutorial.tutGamplay = Label("Gameplay", tutorial.gameObject, "Gameplay").gameObject;
        tutorial.tutItemStatus = Label("ItemStatus", tutorial.gameObject, "Items and status").gameObject;
        tutorial.tutControls = Label("Controls", tutorial.gameObject, "Controls").gameObject;
        NewButton("HelpButton", tutorialCanvas);

        var youDied = NewCanvas("YouDiedMenuCanvas");
        youDied.AddComponent<YouDied>().youDiedText = Label("YouDiedText", youDied);
        Stats(youDied);
        NewButton("RestartButton", youDied);
        NewButton("MenuButton", youDied);

        Stats(NewCanvas("EndGameCanvas"));

        var credits = NewCanvas("EndCredits");
        credits.AddComponent<EndCredits>().endCreditsRoll = Node("CreditsRoll", credits);

        var hud = NewCanvas("GuiCoreCanvas");
        var gui = Node("CoreGUI", hud).AddComponent<CoreGUI>();
        gui.planetForest = Bar("PlanetForest", hud).gameObject;
        gui.planetCave = Bar("PlanetCave", hud).gameObject;
        gui.planetSnow = Bar("PlanetSnow", hud).gameObject;
        gui.planetSpace = Bar("PlanetSpace", hud).gameObject;
        gui.planetFire = Bar("PlanetFire", hud).gameObject;
        gui.portalIcon = Bar("PortalIcon", hud).gameObject;
        gui.guiWorld = Label("World", hud);
        gui.guiPlayerRevives = Label("Revives", hud);
        gui.guiPlayerSpeed = Label("Speed", hud);
        gui.guiPlayerShields = Label("Shields", hud);
        gui.healthBar = Bar("HealthBar", hud);
        gui.minirlhBar = Bar("MinirlBar", hud);
        Label("PlayerLevel", hud);
        var touchControls = Node("TouchControls", hud);
        touchControls.AddComponent<MobileTouch>();
        Label("NeedHelp", hud).gameObject.AddComponent<NeedHelp>();
        Node("KeyboardHints", hud).AddComponent<HideOnMobile>();
        NewButton("HelpButton", hud);

        MainPlayer(touchControls);
    }

    static void MainPlayer(GameObject touchControls)
    {
        var go = Node("Main Player", null, "Player");
        go.transform.position = new Vector3(1f, 1f, 0f);
        var player = go.AddComponent<Player>();
        go.AddComponent<CircleCollider2D>();
        go.AddComponent<Rigidbody2D>();
        var avatar = Node("PlayerAvatar", go);
        avatar.AddComponent<SpriteRenderer>();
        avatar.AddComponent<Animator>();
        player.touchControls = touchControls;
        player.effectShield = Effect("EffectShield", go);
        player.effectSleep = Effect("EffectSleep", go);
        player.effectSpeed = Effect("EffectSpeed", go);
        player.effectRevive = Effect("EffectRevive", go);
        player.effectLevelUp = Effect("EffectLevelUp", go);
        player.effectHeal = Effect("EffectHeal", go);
        player.effectFrozen = Effect("EffectFrozen", go);
        player.effectTeleport = FadingPrefab("TeleportEffect");
        player.hankSoundHappy = new[] { Clip("hankHappy") };
        player.hankSoundHurt = new[] { Clip("hankHurt") };
        player.hankSoundDeath = new[] { Clip("hankDeath") };
        player.hankSoundSnore = Clip("hankSnore");
        player.hankSoundLevelUp = Clip("hankLevelUp");
        player.effectSoundFrozen = Clip("frozen");
        player.itemSoundShieldDown = Clip("shieldDown");
        player.itemSoundRevive = Clip("revive");
        player.soundPSwitch = Clip("pSwitch");
    }

    static GameObject GameManagerPrefab()
    {
        var go = Node("GameManager", null);
        var manager = go.AddComponent<GameManager>();
        manager.playerAlive = true;
        manager.playerLevel = 1;
        manager.playerHealth = manager.playerHealthBase = 100;
        manager.playerLevelUpAmount = 100;
        manager.playerSpeed = manager.playerSpeedBase = 3f;

        var board = go.AddComponent<BoardManager>();
        board.terrainForest = Terrain("Forest");
        board.terrainCave = Terrain("Cave");
        board.terrainSnow = Terrain("Snow");
        board.terrainSpace = Terrain("Space");
        board.terrainFire = Terrain("Fire");
        board.enemiesForest = new[] {
            NewEnemy("Gnome", Enemy.Type.One, e => e.AddComponent<PathFreeRoam>()),
            NewEnemy("Wasp", Enemy.Type.Two, e => { e.AddComponent<PathUDLR>(); Wings(e); }),
            NewEnemy("Owl", Enemy.Type.Three, e => Shooter(e, Projectile.Type.MusicWave)) };
        board.enemiesCave = new[] {
            NewEnemy("Crawler", Enemy.Type.One, e => e.AddComponent<PathUDLR>().leftRightMode = true),
            NewEnemy("Golem", Enemy.Type.Two, e => Shooter(e, Projectile.Type.Boulder)),
            NewEnemy("Wraith", Enemy.Type.Three, Ghost) };
        board.enemiesSnow = new[] {
            NewEnemy("Yeti", Enemy.Type.One, e => e.AddComponent<PathChase>()),
            NewEnemy("Frosty", Enemy.Type.Two, e => Shooter(e, Projectile.Type.Snowball)),
            NewEnemy("Wisp", Enemy.Type.Three, Blinker) };
        board.enemiesSpace = new[] {
            NewEnemy("Alien", Enemy.Type.One, Blinker),
            NewEnemy("Nebula", Enemy.Type.Two, Ghost),
            NewEnemy("Comet", Enemy.Type.Three, e => e.AddComponent<PathChase>()) };
        board.enemiesFire = new[] {
            NewEnemy("Imp", Enemy.Type.One, e => e.AddComponent<PathFreeRoam>()),
            NewEnemy("Dragon", Enemy.Type.Two, e => { Shooter(e, Projectile.Type.Fireball); Wings(e); }),
            NewEnemy("Fiend", Enemy.Type.Three, Ghost) };
        board.traps = new[] {
            NewTrap("Thorns", t => t.AddComponent<Trap>().soundTrap = Clip("trap")),
            NewTrap("Abyss", t => t.AddComponent<TrapBlackhole>().soundTeleport = Clip("teleport")),
            NewTrap("Icicle", t => t.AddComponent<TrapFrozen>()),
            NewTrap("Vortex", t => { t.AddComponent<TrapBlackhole>().soundTeleport = Clip("teleport"); t.AddComponent<TrapSpin>(); }),
            NewTrap("Cinderwheel", t => { t.AddComponent<Trap>().soundTrap = Clip("trap"); t.AddComponent<TrapSpin>(); }) };
        board.itemConsumables = new[] { NewItem(Item.Type.Minirls, 10), NewItem(Item.Type.HealthPack, 25) };
        board.itemBuffs = new[] { NewItem(Item.Type.SpeedBuff, 2), NewItem(Item.Type.Shield, 1), NewItem(Item.Type.Bomb, 15) };
        board.itemUppers = new[] { NewItem(Item.Type.HealthUp, 25), NewItem(Item.Type.SpeedUp, 1, 0.5f), NewItem(Item.Type.LevelUp, 1) };
        board.itemRare = new[] { NewItem(Item.Type.Revive, 1) };
        board.exitButton = Prefab(Node("ExitButton", null, "ExitButton"), typeof(Animator), typeof(CircleCollider2D));
        board.exit = Prefab(Node("Portal", null, "Exit"), typeof(CircleCollider2D));

        var audio = go.AddComponent<AudioManager>();
        audio.musicSource = go.AddComponent<AudioSource>();
        audio.sfxEnemySource = go.AddComponent<AudioSource>();
        audio.sfxEnemyPoofSource = go.AddComponent<AudioSource>();
        audio.sfxProjectile = go.AddComponent<AudioSource>();
        audio.sfxHank = go.AddComponent<AudioSource>();
        audio.sfxStatus = go.AddComponent<AudioSource>();
        audio.mainMenuSong = Clip("mainMenuSong");
        audio.worldOneSong = Clip("worldOneSong");
        audio.worldTwoSong = Clip("worldTwoSong");
        audio.worldThreeSong = Clip("worldThreeSong");
        audio.worldFourSong = Clip("worldFourSong");
        audio.worldFiveSong = Clip("worldFiveSong");
        audio.endCreditsSong = Clip("endCreditsSong");
        audio.soundWorldTransition = Clip("soundWorldTransition");
        return Prefab(go);
    }

    /// <summary>The nine tiles in BoardManager's terrainDesc order; the first three are walkable.</summary>
    static TileType[] Terrain(string world)
    {
        string[] kinds = { "Plain", "WalkableOne", "WalkableTwo", "BlockingOne", "BlockingTwo", "BlockingThree", "BlockingFour", "Endcap", "Air" };
        return kinds.Select((kind, i) => new TileType {
            tileName = world + kind,
            tilePrefab = Prefab(Node(world + kind, null), typeof(SpriteRenderer)),
            isWalkable = i < 3 }).ToArray();
    }

    static EnemyType NewEnemy(string name, Enemy.Type rank, Action<GameObject> kind)
    {
        var go = Node(name, null, "Enemy");
        var enemy = go.AddComponent<Enemy>();
        enemy.enemyRank = rank;
        enemy.enemyLevelText = Label("LevelText", go);
        enemy.killParticles = FadingPrefab("KillParticles");
        enemy.enemySound = Clip("enemyHit");
        enemy.enemyDeathPoof = Clip("enemyPoof");
        go.AddComponent<CircleCollider2D>();
        var avatar = Node("EnemyAvatar", go);
        avatar.AddComponent<Animator>();
        avatar.AddComponent<SpriteRenderer>();
        kind(go);
        return new EnemyType { enemyName = name, enemyPrefab = Prefab(go) };
    }

    static void Ghost(GameObject enemy)
    {
        enemy.AddComponent<NoCollision>();
        enemy.AddComponent<GhostPhase>();
    }

    static void Blinker(GameObject enemy)
    {
        var teleporter = enemy.AddComponent<RandomPosition>();
        teleporter.effectTeleport = FadingPrefab("TeleportEffect");
        teleporter.soundTeleport = Clip("teleport");
    }

    static void Wings(GameObject enemy)
    {
        Node("WingLeft", enemy).AddComponent<WingFlap>().isLeftWing = true;
        Node("WingRight", enemy).AddComponent<WingFlap>();
    }

    static void Shooter(GameObject enemy, Projectile.Type type)
    {
        var go = Node(type.ToString(), null);
        var projectile = go.AddComponent<Projectile>();
        projectile.projectileType = type;
        projectile.projectileSound = Clip("projectile");
        go.AddComponent<CircleCollider2D>();
        enemy.AddComponent<SpawnProjectile>().projectilePrefab = Prefab(go);
    }

    static TrapType NewTrap(string name, Action<GameObject> kind)
    {
        var go = Node(name, null);
        go.AddComponent<CircleCollider2D>();
        kind(go);
        return new TrapType { trapName = name, trapPrefab = Prefab(go) };
    }

    static ItemType NewItem(Item.Type type, int whole, float fraction = 0f)
    {
        var go = Node(type.ToString(), null);
        var item = go.AddComponent<Item>();
        item.itemType = type;
        item.valueWhole = whole;
        item.valueFloat = fraction;
        item.soundUseItem = Clip("useItem");
        go.AddComponent<CircleCollider2D>();
        Node("sprite", go).AddComponent<SpriteRenderer>();
        Label("ValueText", Node("ItemUI", go));
        if (type == Item.Type.Bomb)
        {
            var particles = Node("BombParticles", null);
            particles.AddComponent<MoveTowardsPoint>();
            particles.AddComponent<FadeOut>();
            item.effectParticles = Prefab(particles);
        }
        return new ItemType { itemName = go.name, itemPrefab = Prefab(go) };
    }

    static GameObject FadingPrefab(string name) => Prefab(Node(name, null), typeof(FadeOut));

    static GameObject Prefab(GameObject go, params Type[] components)
    {
        foreach (Type type in components)
            go.AddComponent(type);
        Engine.MakePrefab(go);
        return go;
    }

    static GameObject Node(string name, GameObject parent, string tag = "Untagged")
    {
        var go = new GameObject(name, typeof(RectTransform)) { tag = tag };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(0f, 0f, 0f);
        return go;
    }

    static GameObject Effect(string name, GameObject parent)
    {
        var go = Node(name, parent);
        go.SetActive(false);
        return go;
    }

    static GameObject NewCanvas(string name)
    {
        var go = Node(name, null);
        go.AddComponent<Canvas>();
        go.AddComponent<CanvasSetCamera>();
        return go;
    }

    static void NewButton(string name, GameObject canvas) => Node(name, canvas).AddComponent<Button>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Node(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(string name, GameObject parent) => Node(name, parent).AddComponent<Image>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Stats(GameObject canvas)
    {
        var stats = canvas.AddComponent<GameOver>();
        stats.statPlayerLevel = Label("Level", canvas);
        stats.statSpeedrunTimer = Label("Time", canvas);
        stats.statTotalKills = Label("Kills", canvas);
        stats.statTotalHits = Label("Hits", canvas);
        stats.statTotalMinirls = Label("Minirls", canvas);
        stats.StatTotalPowerups = Label("Powerups", canvas);
    }
}
