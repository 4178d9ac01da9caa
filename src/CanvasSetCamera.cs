/*
 * Points this Canvas at the object named "Main Camera" on Awake and again after each level load,
 * since every loaded scene brings its own camera.
 */
using UnityEngine;

public class CanvasSetCamera : MonoBehaviour
{
    private Canvas canvas;
    private Camera mainCamera;

    void Awake ()
    {
    	SetCanvasRenderCamera();
    }

    void OnLevelWasLoaded()
    {
    	SetCanvasRenderCamera();
    }

    void SetCanvasRenderCamera()
    {
        canvas = GetComponent<Canvas>();
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        canvas.worldCamera = mainCamera;
    }
}
