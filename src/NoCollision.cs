/*
 * Random-walks the board without regard to terrain. On reaching its target cell it picks one of
 * four neighbours, then glides toward it each physics step, checking only map bounds.
 */
using UnityEngine;

public class NoCollision : Movement
{
    void FixedUpdate() {
        Walk();
    }

    void Walk() {
        if (transform.position == pos) {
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

        // An out-of-bounds target is dropped by resetting `pos`, so the next step rolls a new
        // direction.
        if (CheckWithinMapBoundries(pos.x, pos.y)) {
            transform.position = Vector3.MoveTowards(transform.position, pos, Time.deltaTime * speed);
        }
        else {
            // if not walkable, set move position to current position.
            pos = transform.position;
        }
    }
}
