/*
 * Patrols back and forth along one axis: vertical by default, horizontal when `leftRightMode` is
 * set. Each time the target is reached it steps one cell in the current direction. A blocked or
 * out-of-bounds target cancels that step and flips `axisDirection`, reversing the patrol.
 */
using UnityEngine;

public class PathUDLR : Movement
{
    public bool leftRightMode;
    /// <summary>
    /// True means up in vertical mode and left in horizontal mode.
    /// </summary>
    private bool axisDirection = true;

    void FixedUpdate() {
        Walk();
    }

    void Walk() {
        // If object transform is stationary, then set movePosition.
        if (transform.position == pos) {
            if (!leftRightMode) {
                if (axisDirection)
                    pos += Vector3.up;
                else
                    pos += Vector3.down;
            }
            else {
                if (axisDirection)
                    pos += Vector3.left;
                else
                    pos += Vector3.right;
            }
        }

        if (CheckIfWalkable(pos.x, pos.y)) {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed);
        }
        else {
            // if not walkable, set move position to current position.
            pos = transform.position;
            axisDirection = !axisDirection;
        }
    }
}
