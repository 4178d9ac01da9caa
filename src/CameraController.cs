/*
 * A persistent camera that follows the object named PlayerAvatar and shows the background for
 * GameManager's current world. Awake keeps a single instance, finds the five backgrounds by name
 * once, and sets up the target. InitCamera runs again after every level load to find the new
 * avatar. FixedUpdate eases the camera toward the target, and Update toggles the backgrounds every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {
    public static CameraController cameraInstance = null;

    public float interpVelocity;
    public float minDistance;
    public float followDistance;
    GameObject target;
    public Vector3 offset;
    Vector3 targetPos;

    private GameObject bgForest, bgCave, bgSnow, bgSpace, bgFire;

    void Awake(){
        if  (cameraInstance == null) {
            cameraInstance = this;
        } else if (cameraInstance != this) {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(gameObject);

        this.bgForest = GameObject.Find("BackgroundForest");
        this.bgCave = GameObject.Find("BackgroundCave");
        this.bgSnow = GameObject.Find("BackgroundSnow");
        this.bgSpace = GameObject.Find("BackgroundSpace");
        this.bgFire = GameObject.Find("BackgroundFire");

        InitCamera();
    }

    void Update(){
        this.SetBackgroundImage();
    }

    void OnLevelWasLoaded() {
        InitCamera();
    }

    /// <summary>
    /// Without a PlayerAvatar in the scene the target is null, and the camera stops moving.
    /// </summary>
    void InitCamera(){
        target = GameObject.Find("PlayerAvatar");
        targetPos = transform.position;
        Camera camera = GetComponent<Camera>();
        camera.orthographicSize = 4f;
    }

     void FixedUpdate() {
        if (target) {
            // move but keep later values the same
            Vector3 posNoZ = transform.position;
            // Z is copied from the target so the distance ignores depth and the camera keeps its
            // own z.
            posNoZ.z = target.transform.position.z;

            // get distance between points
            Vector3 targetDirection = target.transform.position - posNoZ;

            // Speed grows with distance: at 2 units away the camera moves at 10 units per second.
            interpVelocity = targetDirection.magnitude * 5f;

            targetPos = transform.position + (targetDirection.normalized * interpVelocity * Time.deltaTime);
            // Each physics step covers 40% of the remaining gap to the stepped point plus offset,
            // which smooths the motion.
            transform.position = Vector3.Lerp(transform.position, targetPos + offset, 0.4f);
        }
    }

    void SetBackgroundImage() {
        // All backgrounds are hidden first, so exactly one is visible; worlds outside 1 to 4 show
        // the fire background.
        this.bgForest.SetActive(false);
        this.bgCave.SetActive(false);
        this.bgSnow.SetActive(false);
        this.bgSpace.SetActive(false);
        this.bgFire.SetActive(false);
        switch(GameManager.instance.world) {
            case 1:
                this.bgForest.SetActive(true);
                break;
            case 2:
                this.bgCave.SetActive(true);
                break;
            case 3:
                this.bgSnow.SetActive(true);
                break;
            case 4:
                this.bgSpace.SetActive(true);
                break;
            default:
                this.bgFire.SetActive(true);
                break;
        }
    }
}
