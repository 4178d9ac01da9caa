using UnityEngine;
using UnityEngine.UI;

public class HideOnMobile : MonoBehaviour
{
    void Awake()
    {
        // Deactivates its object on load on every platform, with no platform check.
        gameObject.SetActive(false);
    }
}
