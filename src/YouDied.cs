using UnityEngine;
using UnityEngine.UI;

public class YouDied : MonoBehaviour
{
	public Text youDiedText;

	// Update is called once per frame
	void Update ()
	{
		// Reads the world and subWorld where the player died, because death does not reset them.
		youDiedText.text = "His journey ended on World " + GameManager.instance.world + " - " + GameManager.instance.subWorld;
	}
}
