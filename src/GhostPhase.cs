/*
 * A Movement subclass that, on Awake, sets its child EnemyAvatar sprite to 75% opacity.
 */
using UnityEngine;
using UnityEngine.UI;
public class GhostPhase : Movement {
    private SpriteRenderer enemyAvatarSprite;

    void Awake(){
        this.enemyAvatarSprite = transform.Find("EnemyAvatar").GetComponent<SpriteRenderer>();
        this.enemyAvatarSprite.color = new Color(1.0f, 1.0f, 1.0f,0.75f);
    }
}
