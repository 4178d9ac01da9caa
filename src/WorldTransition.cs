/*
 * Lays out the world transition screen every frame from GameManager's world and subWorld: the
 * world label, how far the world bar is filled, where the label and subworld bar sit along it, and
 * how full the subworld bar is. World and subworld values outside 1 to 4 all take the last, full
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldTransition : MonoBehaviour
{
	public GameObject	worldProgressFill;
    public GameObject subWorldProgressBar;
	public GameObject subWorldProgressFill;
	public GameObject worldText;
	private Image worldProgressFillImage;
    private Image subWorldProgressFillImage;
	private RectTransform worldTextRect;
    private RectTransform subWorldBarRect;
	private Text worldTextContent;

    // Use this for initialization
    void Awake ()
    {
		worldProgressFillImage = worldProgressFill.GetComponent<Image>();
		subWorldProgressFillImage = subWorldProgressFill.GetComponent<Image>();
        subWorldBarRect = subWorldProgressBar.GetComponent<RectTransform>();
		worldTextRect = worldText.GetComponent<RectTransform>();
		worldTextContent = worldText.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The label names only the world; the subworld shows as the second bar's fill.
		worldTextContent.text = "World " + GameManager.instance.world.ToString();
		// Each world moves the label and subworld bar to one of five x positions from -470 through
		// 0 to 470 and sets a fixed world bar fill, e.g. world 3 sits at 0 with 0.577 filled.
		switch(GameManager.instance.world)
		{
			case 1:
				worldProgressFillImage.fillAmount = 0.161f;
				worldTextRect.localPosition = new Vector3(-470f, worldTextRect.localPosition.y, worldTextRect.localPosition.z);
                subWorldBarRect.localPosition = new Vector3(-470f, subWorldBarRect.localPosition.y, subWorldBarRect.localPosition.z);
				break;
			case 2:
				worldProgressFillImage.fillAmount = 0.368f;
				worldTextRect.localPosition = new Vector3(-230f, worldTextRect.localPosition.y, worldTextRect.localPosition.z);
                subWorldBarRect.localPosition = new Vector3(-230f, subWorldBarRect.localPosition.y, subWorldBarRect.localPosition.z);
				break;
			case 3:
				worldProgressFillImage.fillAmount = 0.577f;
				worldTextRect.localPosition = new Vector3(0, worldTextRect.localPosition.y, worldTextRect.localPosition.z);
                subWorldBarRect.localPosition = new Vector3(0, subWorldBarRect.localPosition.y, subWorldBarRect.localPosition.z);
				break;
			case 4:
				worldProgressFillImage.fillAmount = 0.785f;
				worldTextRect.localPosition = new Vector3(230f, worldTextRect.localPosition.y, worldTextRect.localPosition.z);
                subWorldBarRect.localPosition = new Vector3(230f, subWorldBarRect.localPosition.y, subWorldBarRect.localPosition.z);
				break;
			// World 5, and any value not matched above, shows a full bar with the label at the
			// right end.
			default:
				worldProgressFillImage.fillAmount = 1;
				worldTextRect.localPosition = new Vector3(470f, worldTextRect.localPosition.y, worldTextRect.localPosition.z);
                subWorldBarRect.localPosition = new Vector3(470f, subWorldBarRect.localPosition.y, subWorldBarRect.localPosition.z);
				break;
		}

		// Subworld fill is subWorld divided by 5, e.g. subworld 3 gives 0.6; 5 and any unmatched
		// value fill it completely.
		switch(GameManager.instance.subWorld)
		{
			case 1:
				subWorldProgressFillImage.fillAmount = 0.2f;
				break;
			case 2:
				subWorldProgressFillImage.fillAmount = 0.4f;
				break;
			case 3:
				subWorldProgressFillImage.fillAmount = 0.6f;
				break;
			case 4:
				subWorldProgressFillImage.fillAmount = 0.8f;
				break;
			default:
				subWorldProgressFillImage.fillAmount = 1;
				break;
		}
	}
}
