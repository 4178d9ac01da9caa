/*
 * Lets an enemy fire projectilePrefab on a fixed random period while it is alive and its sprite is
 * visible to a camera. Example: with bounds 3 and 5 the period is 3, 4 or 5 seconds, and the first
 * shot waits the same time.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpawnProjectile : MonoBehaviour {
    private Enemy enemyScript;
    private SpriteRenderer spriteRenderer;
    public GameObject projectilePrefab;
    public int minTickRate = 3;
    public int maxTickRate = 5;

    void Awake(){
        enemyScript = GetComponent<Enemy>();
        spriteRenderer = transform.FindChild("EnemyAvatar").gameObject.GetComponent<SpriteRenderer>();
        int tickRate = Random.Range(this.minTickRate, this.maxTickRate + 1);
        InvokeRepeating("Spawn", tickRate, tickRate);
    }

    void Spawn() {
        // Stops firing as soon as the kill effect marks the enemy dead.
        if (!enemyScript.enemyDead) {
            if (spriteRenderer.isVisible ){
                Instantiate(projectilePrefab, transform.position, projectilePrefab.transform.rotation);
            }
        }
    }
}
