/*
 * Moves the object toward destinationPoint at 10 units per second, stopping exactly on it.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoveTowardsPoint : MonoBehaviour {
    public Vector2 destinationPoint;
    float speed = 10f;

    void Update() {
        transform.position = Vector3.MoveTowards(transform.position, destinationPoint, Time.deltaTime * speed);
    }
}
