using UnityEngine;
using UnityEngine.UI;

public class HideOnMobile : MonoBehaviour
{
    void Awake()
    {
        // Deactivates its object on load on mobile platforms only.
        if (Application.isMobilePlatform)
            gameObject.SetActive(false);
    }
}
