/*
 * Animates a wing by toggling flapping every 0.1 seconds, so a full flap takes 0.2 seconds. Update
 * halves the x scale while flapping. The right wing uses negative x to appear mirrored.
 */
using UnityEngine;
using UnityEngine.UI;

public class WingFlap : MonoBehaviour {
    public bool isLeftWing;
    private bool flapping;

    void Awake() {
        InvokeRepeating("ToggleFlap", 0.1f, 0.1f);
    }

    void Update() {
        if (this.isLeftWing) {
            if (this.flapping) {
                transform.localScale = new Vector3(0.5f, 1.0f, 1.0f);
            } else {
                transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        } else {
            if (this.flapping) {
                transform.localScale = new Vector3(-0.5f, 1.0f, 1.0f);
            } else {
                transform.localScale = new Vector3(-1.0f, 1.0f, 1.0f);
            }
        }
    }

    void ToggleFlap() {
        this.flapping = !this.flapping;
    }
}
