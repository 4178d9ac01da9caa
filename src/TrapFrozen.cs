/*
 * Slows a player entering its trigger by 2 speed for 5 seconds through the `Player` frozen effect.
 */
using UnityEngine;

public class TrapFrozen : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other) {
        Player[] pScript = other.gameObject.GetComponents<Player>();

        if (other.gameObject.CompareTag("Player")) {
            pScript[0].TriggerFrozenEffect(2f, 5f);
        }
    }
}
