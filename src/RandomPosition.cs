/*
 * Teleports its object to a random grid cell on a timer. The first delay and the interval are each
 * drawn once from 5 to 20 seconds. When an effect prefab is set, it is spawned at both the old and
 * the new spot.
 */
using UnityEngine;

public class RandomPosition : Movement
{
    public GameObject effectTeleport;
    public AudioClip soundTeleport;


    void Awake() {
        float waitTime = Random.Range(5f, 20f);
        float spawnTime = Random.Range(5f, 20f);
        InvokeRepeating("Trigger", waitTime, spawnTime);
    }

    void Trigger() {
        if (effectTeleport) {
            Instantiate(effectTeleport, transform.position, effectTeleport.transform.rotation);
        }

        AudioManager.instance.PlaySingle(true, soundTeleport, 4);
        MoveRandomPosition();

        if (effectTeleport) {
            Instantiate(effectTeleport, transform.position, effectTeleport.transform.rotation);
        }
    }
}
