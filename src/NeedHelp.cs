using UnityEngine;
using System.Collections;

public class NeedHelp : MonoBehaviour
{
	private bool triggered;

	// Update is called once per frame
	void Update ()
	{
		// Deactivates itself on its first Update, so the object is visible for at most one frame.
		gameObject.SetActive(false);
	}

	IEnumerator NeedHelpAnimation()
	{
		yield return new WaitForSeconds(GameManager.instance.worldTransitionDelay + 10.0f);
		
		gameObject.SetActive(false);
	}
}
