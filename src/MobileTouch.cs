/*
 * Relays on-screen direction buttons to the Player on "Main Player": pressing stores the button's
 * direction and sets the pressed flag, releasing clears the flag.
 */
using UnityEngine;

public class MobileTouch : MonoBehaviour
{
    public Player playerScript;

    void Awake()
    {
        playerScript = GameObject.Find("Main Player").GetComponent<Player>();
    }

    // MOBILE
    public void onPointerDownButton (int direction)
    {
        playerScript.mobileNavPressed = true;
        playerScript.mobileNavDirection = direction;
    }

    // MOBILE
    public void onPointerUpButton ()
    {
        playerScript.mobileNavPressed = false;
    }
}
