/*
 * Draws the in-game HUD by reading GameManager.instance every frame: one planet icon for the
 * current world, the world label, the health and minirl fill bars, the power-up counts and the
 * portal icon. A bar flashes with the hit material for a quarter second whenever its value differs
 * from the last one seen.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CoreGUI : MonoBehaviour
{
	public GameObject planetForest;
	public GameObject planetCave;
	public GameObject planetSnow;
	public GameObject planetSpace;
	public GameObject planetFire;
	public GameObject portalIcon;

	public Text guiWorld;
	public Text guiPlayerRevives;
	public Text guiPlayerSpeed;
	public Text guiPlayerShields;
	public Image healthBar;
	public Image minirlhBar;

	public Material materialDefault;
	public Material materialShaderHit;

    /// <summary>
    /// Both start at -1 so the first Update sees a change and flashes both bars once.
    /// </summary>
    int healthValueLast = -1;
    int minirlValueLast = -1;

	// Runs once
	void Awake ()
	{
		HideAllPlanetIcons();
	}

	// Runs continuously (frame rate) after awake
	void Update ()
	{
		// Clearing all five icons first leaves exactly one active after the switch below.
		HideAllPlanetIcons();

		// What's my planet's name again?
		switch(GameManager.instance.world)
		{
			case 1:
				planetForest.SetActive(true);
				break;
			case 2:
				planetCave.SetActive(true);
				break;
			case 3:
				planetSnow.SetActive(true);
				break;
			case 4:
				planetSpace.SetActive(true);
				break;
			// Any world other than 1 to 4, including 5 and 0, shows the fire planet.
			default:
				planetFire.SetActive(true);
				break;
		}

		guiWorld.text = "WORLD " + GameManager.instance.world.ToString() + "-" + GameManager.instance.subWorld.ToString();
		// Each fill is the current value over its maximum, e.g. 75 health on a base of 100 gives
		// 0.75.
		healthBar.fillAmount = (float)GameManager.instance.playerHealth / (float)GameManager.instance.playerHealthBase;
		minirlhBar.fillAmount = (float)GameManager.instance.playerMinirls / (float)GameManager.instance.playerLevelUpAmount;

		// Player's Health
		if (GameManager.instance.playerHealth != healthValueLast)
		{
			StartCoroutine(ProgressBarFlash(healthBar));
			healthValueLast = GameManager.instance.playerHealth;
		}

		// Player's Minirls
		if (GameManager.instance.playerMinirls != minirlValueLast)
		{
			StartCoroutine(ProgressBarFlash(minirlhBar));
			minirlValueLast = GameManager.instance.playerMinirls;
		}

		// Powerups
		guiPlayerRevives.text = GameManager.instance.playerRevives.ToString();
		guiPlayerShields.text = GameManager.instance.playerShields.ToString();
		// Shown relative to 2, so the starting speed of 3.0 reads as 1.
		guiPlayerSpeed.text = (GameManager.instance.playerSpeed - 2).ToString();

		if (GameManager.instance.portalActive)
        	portalIcon.SetActive(true);
		else
        	portalIcon.SetActive(false);
	}

	void HideAllPlanetIcons()
	{
		planetForest.SetActive(false);
		planetCave.SetActive(false);
		planetSnow.SetActive(false);
		planetSpace.SetActive(false);
		planetFire.SetActive(false);
	}

	IEnumerator ProgressBarFlash(Image image)
	{
        image.material = materialShaderHit;
        yield return new WaitForSeconds(.25f);
        image.material = materialDefault;
	}
}
