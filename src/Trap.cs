/*
 * Damages the player while it stays inside the trap's trigger, at most once per `trapTick`
 * seconds. A stay event starts a coroutine that sets `trapDamaging`, deals `trapDamage` without
 * the multiplier, then clears the flag after the tick.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Trap : MonoBehaviour
{

    private bool trapDamaging;
    private Player playerScript;

    public AudioClip soundTrap;
    public int trapDamage = 5;
    public float trapTick = 1f;

    void Awake() {
        playerScript = GameObject.Find("Main Player").GetComponent<Player>();
    }

    void OnTriggerStay2D(Collider2D other) {
        // If player collides with trap and doesn't have a shild, player will take damage.
        if (other.gameObject.CompareTag("Player") && !trapDamaging) {
            StartCoroutine(PlayerCollideTrap(other));
        }
    }

    IEnumerator PlayerCollideTrap(Collider2D other) {
        AudioManager.instance.PlaySingle(true, soundTrap, 4);

        trapDamaging = true;
        // With the defaults this costs 5 health every second, or one shield instead while shields
        // remain.
        playerScript.PlayerTakeDamage(false, trapDamage);
        yield return new WaitForSeconds(trapTick);
        trapDamaging = false;
    }
}
