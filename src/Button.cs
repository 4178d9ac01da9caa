/*
 * Forwards UI button clicks to the GameManager singleton; the tutorial button only flips
 * showTutorialMenu, which GameManager.Update then applies to the tutorial canvas every frame.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
    public void buttonStartGame()
    {
        GameManager.instance.TriggerStartGame();
    }

    public void buttonMainMenu()
    {
		GameManager.instance.TriggerMainMenu();
    }

    public void buttonRestartGame()
    {
		GameManager.instance.TriggerRestartGame();
    }

    public void buttonQuitGame()
    {
		GameManager.instance.TriggerQuitGame();
    }

    public void buttonShowTutorialMenu()
    {
        GameManager.instance.showTutorialMenu = !GameManager.instance.showTutorialMenu;
    }
}
