using UnityEngine;

/// <summary>
/// Moves the players: every Move casts rays over the step, shortens it to the nearest hit and
/// reports the sides and objects hit in collisions.
/// </summary>
public class CharacterController2D : RaycastController
{
    public CollisionInfo collisions;

    /// <summary>
    /// Moves by velocity, stopped by whatever the rays hit. input is taken for the callers and not
    /// used here.
    /// </summary>
    public void Move(Vector3 velocity, Vector2 input)
    {
        UpdateRaycastOrigins();
        // cannotStand is left as StandUp set it
        collisions.Reset();

        if (velocity.x != 0)
        {
            HorizontalCollisions(ref velocity);
        }

        if (velocity.y != 0)
        {
            VerticalCollisions(ref velocity);
        }

        transform.Translate(velocity);
    }

    /// <summary>
    /// Casts up from the top of the current collider over the height standing adds to crouching;
    /// cannotStand tells whether something is in the way.
    /// </summary>
    public void StandUp(Vector2 standingSize, Vector2 crouchSize)
    {
        UpdateRaycastOrigins();
        // The collider sizes are local, so the difference is scaled to world units
        float rayLength = (standingSize.y - crouchSize.y) * Mathf.Abs(transform.lossyScale.y);
        collisions.cannotStand = false;

        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 rayOrigin = raycastOrigins.topLeft;
            rayOrigin += Vector2.right * (verticalRaySpacing * i);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up, rayLength, collisionMask);

            if (hit)
            {
                collisions.cannotStand = true;
            }
        }
    }

    private void HorizontalCollisions(ref Vector3 velocity)
    {
        float directionX = Mathf.Sign(velocity.x);
        float rayLength = Mathf.Abs(velocity.x) + skinWidth;

        for (int i = 0; i < horizontalRayCount; i++)
        {
            Vector2 rayOrigin = (directionX == -1) ? raycastOrigins.bottomLeft : raycastOrigins.bottomRight;
            rayOrigin += Vector2.up * (horizontalRaySpacing * i);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.right * directionX, rayLength, collisionMask);

            if (hit)
            {
                velocity.x = (hit.distance - skinWidth) * directionX;
                // Later rays only count closer hits, so the nearest one wins
                rayLength = hit.distance;

                collisions.left = directionX == -1;
                collisions.right = directionX == 1;
                collisions.HorizontalCollision = hit.collider.gameObject;
            }
        }
    }

    private void VerticalCollisions(ref Vector3 velocity)
    {
        float directionY = Mathf.Sign(velocity.y);
        float rayLength = Mathf.Abs(velocity.y) + skinWidth;

        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 rayOrigin = (directionY == -1) ? raycastOrigins.bottomLeft : raycastOrigins.topLeft;
            // Cast from where the horizontal step has already taken the object
            rayOrigin += Vector2.right * (verticalRaySpacing * i + velocity.x);
            RaycastHit2D hit = Physics2D.Raycast(rayOrigin, Vector2.up * directionY, rayLength, collisionMask);

            if (hit)
            {
                velocity.y = (hit.distance - skinWidth) * directionY;
                rayLength = hit.distance;

                collisions.below = directionY == -1;
                collisions.above = directionY == 1;
                collisions.VerticalCollision = hit.collider.gameObject;
            }
        }
    }

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;
        public bool cannotStand;

        public GameObject VerticalCollision;
        public GameObject HorizontalCollision;

        /// <summary>
        /// Clears all but cannotStand, which only StandUp sets.
        /// </summary>
        public void Reset()
        {
            above = below = false;
            left = right = false;
            VerticalCollision = HorizontalCollision = null;
        }
    }
}
