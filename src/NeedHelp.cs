using UnityEngine;
using System.Collections;

public class NeedHelp : MonoBehaviour
{
	private bool triggered;

	// Update is called once per frame
	void Update ()
	{
		// Starts the hint's timer once; the hint hides itself when it runs out.
		if (!triggered)
		{
			triggered = true;
			StartCoroutine(NeedHelpAnimation());
		}
	}

	IEnumerator NeedHelpAnimation()
	{
		yield return new WaitForSeconds(GameManager.instance.worldTransitionDelay + 10.0f);
		
		gameObject.SetActive(false);
	}
}
