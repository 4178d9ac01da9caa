/*
 * Plays a teleport sound and sends a player entering its trigger to a random cell via
 * `Player.TriggerBlackHole`.
 */
using UnityEngine;

public class TrapBlackhole : MonoBehaviour
{
    public AudioClip soundTeleport;

    void OnTriggerEnter2D(Collider2D other) {
        Player[] pScript = other.gameObject.GetComponents<Player>();

        if (other.gameObject.CompareTag("Player")) {
            AudioManager.instance.PlaySingle(true, soundTeleport, 4);
            pScript[0].TriggerBlackHole();
        }
    }
}
