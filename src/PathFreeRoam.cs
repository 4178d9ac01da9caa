using UnityEngine;

/// <summary>
/// Random one-tile walker that respects map bounds and tile walkability.
/// </summary>
public class PathFreeRoam : Movement
{
    void FixedUpdate() {
        Walk();
    }

    void Walk() {
        // If object transform is stationary, then set movePosition.
        if (transform.position == pos) {
            SetDestination();
        }

        // If the random target is blocked, pos snaps back to the current position. The next frame
        // then picks a new direction, so the walker keeps trying other ways.
        if (CheckIfWalkable(pos.x, pos.y)) {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed);
        }
        else {
            // if not walkable, set move position to current position.
            pos = transform.position;
        }
    }

    void SetDestination() {
        // Randomize its movement direction.
        int i = Random.Range(0, 4);

        if (i == 0)
            pos += Vector3.left;
        else if (i == 1)
            pos += Vector3.right;
        else if (i == 2)
            pos += Vector3.up;
        else
            pos += Vector3.down;
    }
}
