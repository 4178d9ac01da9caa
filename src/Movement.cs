/*
 * Base grid movement shared by the movers and the player: it holds the target cell `pos`, checks
 * map bounds and walkability, and can move the object to a random cell. Subclasses call these from
 * their own `FixedUpdate` walk loops. `Start` must run before any check, because the checks read
 * `boardScript`. `Update` copies the transition-menu pause flag, and both checks honour it.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    [HideInInspector]
    public Vector3 pos;

    private BoardManager boardScript;
    private bool isGamePaused;
    private Enemy enemyScript;

    public float speed = 1f;
    public bool canMove = true;


    void Start() {
        boardScript = GameManager.instance.GetComponent<BoardManager>();
        enemyScript = gameObject.GetComponent<Enemy>();
        pos = transform.position;
    }

    void Update() {
        isGamePaused = GameManager.instance.showTransitionMenu;

        if (enemyScript) {
            if (enemyScript.enemyCanMove)
                canMove = false;
        }
    }

    public bool CheckIfWalkable(float x, float y) {
        int _x = Mathf.RoundToInt(pos.x);
        int _y = Mathf.RoundToInt(pos.y);

        // The bounds tests come first, so the `&&` short-circuit stops `tiles` being indexed
        // outside the map. The tile tested is `pos` rounded to the nearest cell: `pos` (2.4, 3.6)
        // reads `tiles[2, 4]`.
        if (canMove && !isGamePaused && x >= 0 && x <= boardScript.mapSizeX - 1 && y >= 0 && y <= boardScript.mapSizeY - 1 && boardScript.terrain[boardScript.tiles[_x, _y]].isWalkable) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike `CheckIfWalkable`, this ignores terrain and uses strict upper bounds, so x =
    /// `mapSizeX` - 0.5 passes here but fails there.
    /// </summary>
    public bool CheckWithinMapBoundries(float x, float y) {
        // Check if within the map boundries. Keep objects from drifiting off screen.
        if (canMove && !isGamePaused && x >= 0 && x < boardScript.mapSizeX && y >= 0 && y < boardScript.mapSizeY) {
            return true;
        }

        return false;
    }

    public void MoveRandomPosition() {
        // Passes false to SelectRandomGridPosition; pos is reset too, so a subclass does not walk
        // back toward the old target.
        pos = boardScript.SelectRandomGridPosition(false);
        transform.position = pos;
    }

    public Vector3 ReturnRandomPosition() {
        return boardScript.SelectRandomGridPosition(false);
    }
}
