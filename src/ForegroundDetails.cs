/*
 * Shows one ambient effect for the current world once a game session is active: fireflies for
 * world 2, snow for world 3, embers for world 5 and none otherwise. It refreshes only when the
 * world changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ForegroundDetails : MonoBehaviour {
    public GameObject fireflies, snow, embers;
    /// <summary>
    /// Starting at -1 ensures the first active frame applies the details.
    /// </summary>
    int cacheWorld = -1;

    void Awake() {
        this.HideAllDetails();
    }

    void Update() {
        if (GameManager.instance.gameSessionActive == true && GameManager.instance.world != this.cacheWorld) {
            this.SetDetails();
            this.cacheWorld = GameManager.instance.world;
        }
    }

    private void SetDetails() {
        this.HideAllDetails();
        switch(GameManager.instance.world) {
            case 2 :
                this.fireflies.SetActive(true);
                break;
            case 3 :
                this.snow.SetActive(true);
                break;
            case 5 :
                this.embers.SetActive(true);
                break;
            default :
                break;
        }
    }

    private void HideAllDetails() {
        this.fireflies.SetActive(false);
        this.snow.SetActive(false);
        this.embers.SetActive(false);
    }
}
