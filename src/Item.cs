/*
 * Handles one pickup lying on the board: when the player first touches it, its type decides what
 * changes in GameManager or which Player effect runs, then a sound plays and a stat counter rises.
 * The item then shrinks, spins and fades each frame and is deactivated one second later.
 * valueWhole is the amount shown on the item's label and used by most types; SpeedUp also uses
 * valueFloat.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
    public enum Type { Minirls, HealthPack, SpeedBuff, HealthUp, SpeedUp, LevelUp, Bomb, Shield, Revive };

    public int valueWhole;
    public float valueFloat;

	private bool itemPickedUp;
    private float animateAmount = 1f;

    public Type itemType;

    private SpriteRenderer itemSprite;
    private Text itemValueText;

	public GameObject effectParticles;
	public AudioClip soundUseItem;

    void Awake ()
    {
        itemSprite = transform.Find("sprite").GetComponent<SpriteRenderer>();
        itemValueText = transform.Find("ItemUI/ValueText").GetComponent<Text>();

        // The label shows valueWhole until the pickup animation clears it.
        itemValueText.text = valueWhole.ToString();
    }

    // Update is called once per frame
    void Update ()
    {
    	if (itemPickedUp)
    		PickupItemAnimation();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
		if (!itemPickedUp && other.gameObject.CompareTag("Player"))
		{
	        // Only the player's first contact uses up the item and starts the fade.
	        itemPickedUp = true;
	        CollidePlayer(other);
	    }
    }

    void CollidePlayer(Collider2D other)
    {
        Animator[] animators = other.transform.FindChild("PlayerAvatar").gameObject.GetComponents<Animator>();
        Player[] player = other.gameObject.GetComponents<Player>();

        // Matches on the enum member's name, so each case string must equal a Type member exactly;
        // a mismatch falls through to Unknown Item.
        switch (itemType.ToString())
        {
            case "Minirls":
                GameManager.instance.playerMinirls += valueWhole;
                break;
            case "HealthPack":
				player[0].TriggerHealEffect(true);
                // Heals without passing the maximum, e.g. 90 health plus a 25 pack gives 100 on a
                // base of 100.
                GameManager.instance.playerHealth = Mathf.Min(GameManager.instance.playerHealth + valueWhole, GameManager.instance.playerHealthBase);
                break;
            case "SpeedBuff":
				player[0].TriggerSpeedBuff(valueWhole, 5f);
                break;
            case "HealthUp":
				player[0].TriggerHealEffect(true);
                GameManager.instance.playerHealthBase += valueWhole;
                // Raising the maximum also refills health to the new maximum.
                GameManager.instance.playerHealth = GameManager.instance.playerHealthBase;
                break;
            case "SpeedUp":
                GameManager.instance.playerSpeedBase += valueFloat;
                // The permanent increase comes from valueFloat, while valueWhole is passed to
                // TriggerSpeedBuff with a 1 second duration.
                GameManager.instance.playerSpeed = GameManager.instance.playerSpeedBase;
				player[0].TriggerSpeedBuff(valueWhole, 1f);
                break;
            case "LevelUp":
				player[0].TriggerLevelUpEffect();
                GameManager.instance.playerLevel++;
                break;
            case "Bomb":
				TriggerBombEffect();
                break;
            case "Shield":
                GameManager.instance.playerShields++;
                break;
            case "Revive":
				player[0].TriggerReviveEffect();
                GameManager.instance.playerRevives++;
                break;
            default:
                Debug.Log("Unknown Item");
                break;
        }

		if (soundUseItem != null)
			AudioManager.instance.PlaySingle(true, soundUseItem, 4);

		// Deactivation is delayed one second so the pickup animation driven by Update can play.
		StartCoroutine(TriggerPickupItem(1.0f));

		// Player Happy
		animators[0].SetTrigger("ifPlayerHappy");
		player[0].PlayerHappy();

		// Stats
		if (itemType.ToString() == "Minirls")
			GameManager.instance.statTotalMinirls += 1;
		else
			GameManager.instance.StatTotalPowerups += 1;
    }

	// Visual response to picking up item
    IEnumerator TriggerPickupItem(float time)
    {
		yield return new WaitForSeconds(time);
		gameObject.SetActive(false);	
    }
    void PickupItemAnimation()
    {			
    	// Divides scale and alpha by 1.1 each frame, so after 24 frames both are near 0.1; the
    	// shrink follows frame rate, not time.
    	animateAmount = animateAmount / 1.1f;
    	
	    itemValueText.text = string.Empty;
        transform.Rotate(new Vector3(0, 0  , 45) * (Time.deltaTime * 5));

    	itemSprite.color = new Color (1, 1, 1, animateAmount);
        transform.localScale = new Vector3(animateAmount, animateAmount, animateAmount);
    }
    void TriggerBombEffect()
    {
		// At most five enemies, in FindGameObjectsWithTag order, each get a particle sent to them
		// and their kill effect started; the 15 minirls are added even when no enemy is found.
		int bombsRemaining = 5;
    	GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
    	foreach (GameObject enemy in enemies)
    	{
    		if (bombsRemaining > 0)
    		{
				GameObject effectParticle = Instantiate (effectParticles, transform.position, effectParticles.transform.rotation) as GameObject;
				MoveTowardsPoint moveScript = effectParticle.GetComponent<MoveTowardsPoint>();
				moveScript.destinationPoint = enemy.transform.position;
		    	Enemy enemyScript = enemy.GetComponent<Enemy>();
				enemyScript.StartCoroutine(enemyScript.TriggerKillEffect());
				bombsRemaining--;
			}
			else
				break;
    	}
		GameManager.instance.playerMinirls += 15;
    }
}
