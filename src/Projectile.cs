/*
 * A thrown projectile. On spawn it plays its sound on channel 2, sets its own destruction after
 * range seconds, and aims at a distant point. It spins and advances each physics step. Touching
 * the player triggers a music wave for MusicWave, or damage and the hit animation for any other
 * type, and then the projectile destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Projectile : MonoBehaviour {
    public enum Type {MusicWave, Boulder, Snowball, Fireball}
    public Type projectileType;
    public int range = 5;
    public int speed = 2;
    public int damage = 5;

    private Vector3 targetPosition;
    public AudioClip projectileSound;

    void Awake() {

        AudioManager.instance.PlaySingle(true, this.projectileSound, 2);

        // Range is a lifetime in seconds, not a distance.
        Destroy(gameObject, this.range);
        // targetPosition starts at the world origin, so the target is a point such as (-999, 0,
        // 0). The heading runs from the spawn point toward that point rather than along an exact
        // axis.
        int x = UnityEngine.Random.Range(0, 4);
        switch(x) {
            case 0:
                targetPosition.x -= 999f;
                break;
            case 1:
                targetPosition.x += 999f;
                break;
            case 2:
                targetPosition.y -= 999f;
                break;
            case 3:
                targetPosition.y += 999f;
                break;
        }
    }

    void FixedUpdate() {
        transform.Rotate(new Vector3(0f, 0f, -45f) * (Time.deltaTime * 5));
        // Speed is in units per second.
        transform.position = Vector3.MoveTowards(transform.position, targetPosition, Time.deltaTime * this.speed);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            this.CollidePlayer(other);
        }
    }

    private void CollidePlayer(Collider2D other) {
        Animator[] playerAnim = other.transform.FindChild("PlayerAvatar").gameObject.GetComponents<Animator>();
        Player[] playerScript = other.gameObject.GetComponents<Player>();
        switch(projectileType.ToString()) {
            case "MusicWave":
                playerScript[0].TriggerMusicWave(2f);
                break;
            default:
                playerScript[0].PlayerTakeDamage(false, this.damage);
                playerAnim[0].SetTrigger("ifPlayerHit");
                break;
        }
        Destroy(gameObject);
    }
}
