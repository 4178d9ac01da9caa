/*
 * Copies the final stats from GameManager into its text fields every frame, and writes none of
 * them while statPlayerLevel is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
	public Text statPlayerLevel;
	public Text statSpeedrunTimer;
	public Text statTotalKills;
	public Text statTotalHits;
	public Text statTotalMinirls;
	public Text StatTotalPowerups;

	void Update ()
	{
		if (statPlayerLevel != null)
		{
			// Whole seconds are shown, so the field stays within 0 to 59.
			int seconds = (int)GameManager.instance.statSpeedrunTimerSeconds;

			statPlayerLevel.text = GameManager.instance.playerLevel.ToString();
			// Each part is padded to two digits, e.g. 1 hour, 5 minutes and 7.9 seconds prints as
			// 01:05:07.
			statSpeedrunTimer.text = GameManager.instance.statSpeedrunTimerHours.ToString("00") + ":" + GameManager.instance.statSpeedrunTimerMinutes.ToString("00") + ":" + seconds.ToString("00");
			statTotalKills.text = GameManager.instance.statTotalKills.ToString();
			statTotalHits.text = GameManager.instance.statTotalHits.ToString();
			statTotalMinirls.text = GameManager.instance.statTotalMinirls.ToString();
			StatTotalPowerups.text = GameManager.instance.StatTotalPowerups.ToString();
		}
	}
}
