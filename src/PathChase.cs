/*
 * Chases the object named PlayerAvatar one cell at a time. Every 0.75 s `SetTargetDirection` moves
 * `pos` one unit toward the player. Each physics step glides toward `pos` while that cell is
 * walkable, and otherwise resets `pos` to the current position.
 */
using UnityEngine;

public class PathChase : Movement
{
    private GameObject player;

    void Awake() {
        player = GameObject.Find("PlayerAvatar");

        InvokeRepeating("SetTargetDirection", 0.75f, 0.75f);
    }

    void FixedUpdate() {
        Walk();
    }

    void Walk() {
        if (CheckIfWalkable(pos.x, pos.y)) {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed);
        }
        else {
            // if not walkable, set move position to current position.
            pos = transform.position;
        }
    }

    void SetTargetDirection() {
        // `Abs(...) <= 0` holds only when the y values are exactly equal, so horizontal steps
        // happen only on the same row. Player at (5,2) and chaser at (1,2) gives `pos.x += 1`; any
        // y difference moves vertically first.
        if (Mathf.Abs(player.transform.position.y - transform.position.y) <= 0) {
            if (player.transform.position.x > transform.position.x) {
                pos.x += 1;
            }
            else {
                pos.x -= 1;
            }
        }
        else {
            if (player.transform.position.y > transform.position.y) {
                pos.y += 1;
            }
            else {
                pos.y -= 1;
            }
        }
    }
}
