/*
 * Holds the whole game state as a singleton that survives scene loads: menu flags, player stats,
 * speedrun timers and the current world and subworld. Update copies each show flag onto its canvas
 * every frame and runs the timer during a session. Level changes reload scene 0; OnLevelWasLoaded
 * then re-finds the new canvases and calls GenerateScene, which starts the transition overlay and
 * has the BoardManager build the board. Other scripts read and change the public fields directly
 * through instance.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    private BoardManager boardScript;

    public bool devMode;
    private bool cheatModeEnabled;

	[HideInInspector] public bool showStudioLogo;
	[HideInInspector] public bool showMainMenu;
	[HideInInspector] public bool showTransitionMenu;
    [HideInInspector] public bool showTutorialMenu;
	[HideInInspector] public bool showYouDiedMenu;
	[HideInInspector] public bool showEndGameMenu;
    [HideInInspector] public bool showEndCredits;

    private GameObject studioLogo;
    private GameObject mainMenu;
    private GameObject transitionMenu;
    private GameObject tutorialMenu;
    private GameObject youDiedMenu;
    private GameObject endGameMenu;
    private GameObject endCredits;
    private GameObject coreGUI;

	[HideInInspector] public bool portalActive;
	public bool playerAlive;
	public int playerLevel;
	public int playerHealthBase;
	public int playerHealth;
	public int playerMinirls;
	public int playerLevelUpAmount;
	public int playerRevives;
	public int playerShields;
	public float playerSpeedBase;
	/// <summary>
	/// Seconds the world transition overlay stays up; NeedHelp also waits this long plus 10 before
	/// hiding itself.
	/// </summary>
	[HideInInspector] public float worldTransitionDelay = 5.0f;

    [HideInInspector] public bool showCoreGUI = true;

	public float playerSpeed;
	[HideInInspector] public float statSpeedrunTimer;
	[HideInInspector] public float statSpeedrunTimerSeconds;
	[HideInInspector] public float statSpeedrunTimerMinutes;
	[HideInInspector] public float statSpeedrunTimerHours;
	[HideInInspector] public int statTotalKills;
	[HideInInspector] public int statTotalHits;
	[HideInInspector] public int statTotalMinirls;
	[HideInInspector] public int StatTotalPowerups;

    public int world = 1;
    public int subWorld = 1;
    [HideInInspector] public int enemyOneLevel = 2;
    [HideInInspector] public int enemyTwoLevel = 3;
    [HideInInspector] public int enemyThreeLevel = 4;

    public bool gameSessionActive;

    /// <summary>
    /// Stays true until Start runs, so OnLevelWasLoaded does nothing before then.
    /// </summary>
    private bool firstRun = true;

	public static GameManager instance = null;

    // Runs first, only once. On world load
    void Awake()
    {        
        if (instance == null)
            instance = this;

        else if (instance != this)
            Destroy(gameObject);    

        DontDestroyOnLoad(gameObject);
        
        boardScript = GetComponent<BoardManager>();

        SetMenuObjects();
        StartCoroutine(ShowStudioMainMenu());
    }

    // Runs second, only once. On world load. Sets up first scene in game
    void Start()
    {
		firstRun = false;
	}

    // Runs third, as much as World is Loaded. Sets up subsequent scenes in game
    void OnLevelWasLoaded()
    {
    	if (!firstRun)
    	{
	        // Re-finds the canvases right after the load, while they are still active and so
	        // findable by GameObject.Find; the references from the previous scene no longer point
	        // at live objects.
	        SetMenuObjects();
	        GenerateScene();
    	}    	
    }

    void SetMenuObjects()
    {
        studioLogo = GameObject.Find("StudioLogoCanvas");
        mainMenu = GameObject.Find("MainMenuCanvas");
        transitionMenu = GameObject.Find("WorldTransitionCanvas");
        tutorialMenu = GameObject.Find("TutorialMenuCanvas");
		youDiedMenu = GameObject.Find("YouDiedMenuCanvas");
		endGameMenu = GameObject.Find("EndGameCanvas");
		endCredits = GameObject.Find("EndCredits");
		coreGUI = GameObject.Find("GuiCoreCanvas");
    }

    // Runs after awake
    void Update()
    {
    	// Menus
        if (showStudioLogo)
			studioLogo.SetActive(true);

		else studioLogo.SetActive(false);

        if (showMainMenu)
			mainMenu.SetActive(true);

		else mainMenu.SetActive(false);

        if (showTransitionMenu)
			transitionMenu.SetActive(true);
		
		else transitionMenu.SetActive(false);

        if (showTutorialMenu)
            tutorialMenu.SetActive(true);

        else tutorialMenu.SetActive(false);

		if (showYouDiedMenu)
			youDiedMenu.SetActive(true);

		else youDiedMenu.SetActive(false);

		if (showEndGameMenu)
			endGameMenu.SetActive(true);

		else endGameMenu.SetActive(false);

        if (showEndCredits)
            endCredits.SetActive(true);

        else endCredits.SetActive(false);

        if (showCoreGUI)
            coreGUI.SetActive(true);

        else coreGUI.SetActive(false);
        
        // Stats tracking
        if (gameSessionActive)
        {
			statSpeedrunTimer += Time.deltaTime;
			// Seconds roll into minutes on reaching 60; the remainder past 60 is carried.
			statSpeedrunTimerSeconds += Time.deltaTime;
			if (statSpeedrunTimerSeconds >= 60)
			{
				statSpeedrunTimerMinutes++;
				statSpeedrunTimerSeconds -= 60;
			}
			// Minutes roll into hours the same way; minutes only ever rise by one, so resetting to
			// 0 loses nothing.
			if (statSpeedrunTimerMinutes >= 60)
			{
				statSpeedrunTimerHours++;
				statSpeedrunTimerMinutes = 0;
			}

        	// Player death = game over
	        if (!playerAlive)
	        {
	            // Clearing gameSessionActive in the same frame makes the death menu start only
	            // once and stops the timer.
	            StartCoroutine (ShowMenu(0, 10.0f));
	            gameSessionActive = false;
	        }

            // Tutorial
            if (Input.GetKeyUp("escape") || Input.GetKeyUp("joystick button 7"))
                instance.showTutorialMenu = !instance.showTutorialMenu;

	        // CheatModeEnabled
	        if (cheatModeEnabled)
	        {
	        	if (Input.GetKeyUp("g"))
	        		showCoreGUI = !showCoreGUI;

	        	if (Input.GetKeyUp("c"))
	        		TriggerEndGame();

	        	if (Input.GetKeyUp("i"))
					SceneManager.LoadScene(0);

	        	if (Input.GetKeyUp("o"))
					{
	        			world++;
						SceneManager.LoadScene(0);
					}

	        	if (Input.GetKeyUp("p"))
					{
	        			subWorld++;
						SceneManager.LoadScene(0);
					}
	        }
        }
    }

    /// <summary>
    /// Shows the logo, starts music 0 after a quarter second and switches to the main menu 3.25
    /// seconds after the call.
    /// </summary>
    public IEnumerator ShowStudioMainMenu()
    {
        showStudioLogo = true;

        yield return new WaitForSeconds(0.25f);        
        AudioManager.instance.PlayMusic(0);
        yield return new WaitForSeconds(3.0f);

        showStudioLogo = false;
        showMainMenu = true;
    }

	public void TriggerStartGame()
	{
		// restart protection
		if (!gameSessionActive)
		{
			gameSessionActive = true;

			// In devMode the inspector's world and subWorld are kept, so play can start at any
			// level.
			if (!devMode)
			{
				world = 1;
				subWorld = 1;
			}

			showStudioLogo = false;
			showMainMenu = false;
			showTransitionMenu = false;
			showTutorialMenu = false;
			showYouDiedMenu = false;
			showEndGameMenu = false;
			showEndCredits = false;

			playerAlive = true;
			playerLevel = 1;
			playerHealthBase = 100;
			playerMinirls = 0;
			playerLevelUpAmount = 100;
			playerSpeedBase = 3.0f;
			playerRevives = 0;
			playerShields = 0;

			playerHealth = playerHealthBase;
			playerSpeed = playerSpeedBase;
			statSpeedrunTimer = 0;
			statSpeedrunTimerSeconds = 0;
			statSpeedrunTimerMinutes = 0;
			statSpeedrunTimerHours = 0;
			statTotalKills = 0;
			statTotalHits = 0;
			statTotalMinirls = 0;
			StatTotalPowerups = 0;

			// With playerLevel reset to 1, the enemy levels become 3, 5 and 8 before the first
			// board is built.
			SetEnemyScaling();
			GenerateScene();
		}

		else Debug.Log("Game Session Active? " + gameSessionActive);		
	}

	public void TriggerRestartGame()
	{
		// Clearing the flag first lets the start guard pass; the scene 0 reload then runs
		// OnLevelWasLoaded, which finds the new canvases and builds the board again.
		gameSessionActive = false;
		TriggerStartGame();
		SceneManager.LoadScene(0);
	}

	public void TriggerMainMenu()
	{
		// Ends the session without starting another, so no world transition plays over the logo:
		// the session's menus are hidden, health is restored and scene 0 is reloaded.
		showYouDiedMenu = false;
		showEndCredits = false;
		showTutorialMenu = false;
		playerHealth = playerHealthBase;
		SceneManager.LoadScene(0);
		StartCoroutine(ShowStudioMainMenu());
		gameSessionActive = false;
	}

	public void TriggerEndGame()
	{
		// Case 1 of ShowMenu ignores the delay argument; clearing gameSessionActive stops the
		// timer and the death check.
		StartCoroutine(ShowMenu(1, 0));
		gameSessionActive = false;
	}

	void GenerateScene()
	{
		showMainMenu = false;
		portalActive = false;

		// The transition overlay plays only during a session, so scene loads reached from the main
		// menu show none.
		if (gameSessionActive)
			StartCoroutine(ShowMenu(-1, worldTransitionDelay));

		// Removes any object named BoardManager already in the scene before SetupScene builds the
		// board for the current world and subworld.
		GameObject scene = GameObject.Find("BoardManager");
		if (scene != null)
			Destroy(scene);

		boardScript.SetupScene(world, subWorld);
	}

	/// <summary>
	/// Picks a sequence by endGame: 0 shows the death menu with music 0, 1 plays the ending, and
	/// any other value shows the world transition for delay seconds.
	/// </summary>
	IEnumerator ShowMenu(int endGame, float delay)
	{
		switch(endGame)
		{
			case 0:
				AudioManager.instance.PlayMusic(0);
				showYouDiedMenu = true;
				// Nothing follows this wait, so the death menu stays up until TriggerMainMenu or
				// TriggerStartGame clears its flag.
				yield return new WaitForSeconds (delay);
				break;

			case 1:
				StartCoroutine(AudioManager.instance.PlayLevelTransitionSound(-1));
				showEndGameMenu = true;
				yield return new WaitForSeconds (15.0f);

				showEndGameMenu = false;
				AudioManager.instance.PlayMusic(-1);
				showEndCredits = true;
				// The ending lasts 64 seconds in all: 15 on the end game menu, then 49 of credits
				// before returning to the main menu.
				yield return new WaitForSeconds (49.0f);

				TriggerMainMenu();
				break;
			
			default:
				AudioManager.instance.PlayMusic(world);
				showTransitionMenu = true;
				StartCoroutine(AudioManager.instance.PlayLevelTransitionSound(world));
				yield return new WaitForSeconds (delay);

				showTransitionMenu = false;
				break;
		}
	}

	/// <summary>
	/// Subworlds run 1 to 5 inside each of 5 worlds; e.g. world 2 subworld 5 advances to world 3
	/// subworld 1, and world 5 subworld 5 ends the game.
	/// </summary>
	public void ProgressWorldSubworld()
	{
		// Subworld
		if (subWorld + 1 <= 5)
		{
			subWorld += 1;
			SceneManager.LoadScene(0);
		}

		// World
		else if (world + 1 <= 5)
		{
			world += 1;
			subWorld = 1;
			// Enemy levels follow playerLevel only at a world change or a new game, not at each
			// subworld.
			SetEnemyScaling();
			SceneManager.LoadScene(0);
		}

		// End Game
		else TriggerEndGame();
	}

	public void SetEnemyScaling()
	{
		// Fixed offsets from the player's level: at level 4 the three enemy levels are 6, 8 and
		// 11.
		enemyOneLevel = playerLevel + 2;
		enemyTwoLevel = playerLevel + 4;
		enemyThreeLevel = playerLevel + 7;
	}

	public void SpawnExitPortal()
	{
		portalActive = true;
		boardScript.InstantiateExitPortal();
	}

    IEnumerator QuitGame(float waitTime)
    {
		yield return new WaitForSeconds(waitTime);
		Application.Quit ();
    }

    public void TriggerQuitGame()
    {
    	StartCoroutine (QuitGame(0f));
    }
}
