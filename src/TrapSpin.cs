/*
 * Spins its object clockwise at 45 × `speed` degrees per second. Integer `Random.Range` excludes
 * `speedMax`, so the defaults give 135 or 180.
 */
using UnityEngine;

public class TrapSpin : MonoBehaviour
{
    int speed;
    public int speedMin = 3, speedMax = 5;

    void Awake() {
        speed = Random.Range(speedMin, speedMax);
    }

    void Update() {
        transform.Rotate (new Vector3 (0, 0, -45) * (Time.deltaTime * speed));
    }
}
