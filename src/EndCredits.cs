/*
 * Scrolls the credits object upward at rollSpeed units per second; the target is recomputed 20
 * units higher every frame, so the roll never arrives and keeps climbing.
 */
using UnityEngine;

public class EndCredits : MonoBehaviour
{
	public GameObject endCreditsRoll;

	private Vector3 newPosition;
	private bool roll = false;
	private float rollSpeed = 0.85f;

	// Update is called once per frame
	void Update ()
	{
		endCreditsRoll.transform.position = Vector3.MoveTowards(endCreditsRoll.transform.position, new Vector3(endCreditsRoll.transform.position.x, endCreditsRoll.transform.position.y + 20, 0), Time.deltaTime * rollSpeed);
	}
}
