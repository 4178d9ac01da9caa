/*
 * Shows one tutorial tab at a time, starting on gameplay; SwitchMenu hides all three before
 * showing the chosen one.
 */
using UnityEngine;

public class TutorialMenu : MonoBehaviour
{
    public GameObject tutGamplay;
    public GameObject tutItemStatus;
    public GameObject tutControls;

    void Awake()
    {
        DisableAllTutTabs();
        tutGamplay.SetActive(true);
    }

    void DisableAllTutTabs()
    {
        tutGamplay.SetActive(false);
        tutItemStatus.SetActive(false);
        tutControls.SetActive(false);
    }

    public void SwitchMenu (int index)
    {
        DisableAllTutTabs();

        // Index 0 is gameplay, 1 is item status and any other value the controls tab.
        switch(index)
        {
            case 0:
                tutGamplay.SetActive(true);
                break;

            case 1:
                tutItemStatus.SetActive(true);
                break;

            default:
                tutControls.SetActive(true);
                break;
        }
    }
}
