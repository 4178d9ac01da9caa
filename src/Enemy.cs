/*
 * Drives one enemy through a single contact with the player and its death. Awake sets the level
 * from GameManager's value for this rank, sometimes one lower. CollidePlayer compares that level
 * with the player's to deal damage or reward minirls, then starts TriggerKillEffect.
 * TriggerKillEffect sets enemyDead, which makes Update run the shrink-and-fade animation every
 * frame until the object is destroyed.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
    public enum Type { One, Two, Three }
    public Type enemyRank;

    public Text enemyLevelText;

    private Animator enemyAnim;
    private SpriteRenderer enemySprite;
    private Animator[] playerAnim;
    public GameObject killParticles;

    public int enemyLevel = 1;
    public int minirlsRewarded = 10;
    private float shrinkFadeAmount = 1.0f;
    public bool enemyCanMove;
    public bool enemyDamageDisabled;
    public bool enemyDead;

    public AudioClip enemySound;
    public AudioClip enemyDeathPoof;

    void Awake() {
        // Example: with enemyOneLevel 3, a rank One enemy ends up at level 3 or 2 with equal odds.
        switch(this.enemyRank.ToString()) {
            case "One":
                this.enemyLevel = GameManager.instance.enemyOneLevel;
                break;
            case "Two":
                this.enemyLevel = GameManager.instance.enemyTwoLevel;
                break;
            case "Three":
                this.enemyLevel = GameManager.instance.enemyThreeLevel;
                break;
        }

        switch(UnityEngine.Random.Range(0, 2)) {
            case 0:
                this.enemyLevel -= 1;
                break;
            default:
                break;
        }

        enemyLevelText.text = enemyLevel.ToString();
        enemyAnim = transform.FindChild("EnemyAvatar").gameObject.GetComponent<Animator>();
        enemySprite = transform.FindChild("EnemyAvatar").gameObject.GetComponent<SpriteRenderer>();
    }

    void Update() {
        if (this.enemyDead) {
            this.KillEnemyAnimation();
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            this.CollidePlayer(other);
        }
    }

    private void CollidePlayer(Collider2D other) {
        // The flag is set first, so repeated trigger events from the same contact resolve only
        // once.
        if (!this.enemyDamageDisabled) {
            this.enemyDamageDisabled = true;

            playerAnim = other.transform.FindChild("PlayerAvatar").gameObject.GetComponents<Animator>();
            Player[] playerScript = other.gameObject.GetComponents<Player>();

            // Example: an enemy at 5 against a player at 3 deals 2 damage. Equal levels give a
            // coin flip between 1 damage and a reward, and a lower enemy always rewards.
            if (this.enemyLevel > GameManager.instance.playerLevel) {
                playerScript[0].PlayerTakeDamage(true, (this.enemyLevel - GameManager.instance.playerLevel));
            } else if (this.enemyLevel == GameManager.instance.playerLevel) {

                switch(UnityEngine.Random.Range(0, 2)) {
                    case 0:
                        playerScript[0].PlayerTakeDamage(true, 1);
                        break;
                    default:
                        this.RewardPlayerMinirls();
                        break;
                }
            } else {
                this.RewardPlayerMinirls();
            }
            
            enemyAnim.SetTrigger("enemyHit");
            StartCoroutine(this.TriggerKillEffect());

            // Counted as a kill whichever branch ran, because every contact ends in the kill
            // effect.
            GameManager.instance.statTotalKills++;
        }
    }

    private void RewardPlayerMinirls() {
        GameManager.instance.playerMinirls += this.minirlsRewarded;
        playerAnim[0].SetTrigger("ifPlayerHappy");
    }

    /// <summary>
    /// Timeline: the hit sound plays at once, the poof sound and particles at 1 second, and the
    /// object is destroyed at 3 seconds. The enemyDead guard keeps a second start from repeating
    /// it.
    /// </summary>
    public IEnumerator TriggerKillEffect() {
        if (!this.enemyDead) {
            this.enemyDead = true;
            AudioManager.instance.PlaySingle(true, this.enemySound, 0);
            float delay = 2f;

            this.enemyCanMove = true;
            yield return new WaitForSeconds(delay / 2f);
            AudioManager.instance.PlaySingle(true, this.enemyDeathPoof, 1);
            Instantiate(killParticles, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(delay);
            Destroy( gameObject );
        }
    }

    private void KillEnemyAnimation() {
        // Shrinks by a factor of 1.1 each frame, so after 10 frames about 0.39 remains. The rate
        // depends on frame rate, and the same value sets alpha and scale.
        this.shrinkFadeAmount = this.shrinkFadeAmount / 1.1f;
        this.enemyLevelText.text = string.Empty;

        // Spins at -225 degrees per second.
        this.enemySprite.transform.Rotate(new Vector3(0f, 0f, -45f) * (Time.deltaTime * 5));
        this.enemySprite.color = new Color(1.0f, 1.0f, 1.0f, shrinkFadeAmount);
        transform.localScale = new Vector3(this.shrinkFadeAmount, this.shrinkFadeAmount, this.shrinkFadeAmount);
    }
}
