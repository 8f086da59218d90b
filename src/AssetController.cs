/*
 * Probes a 2D box with rays on each side every move and records which sides touch something in
 * collisionMask, along with the object hit on each side. Move refreshes the ray origins and clears
 * the contact flags. It then runs the horizontal probes and, when there is vertical motion, the
 * vertical ones, and finally translates the transform. Only the downward rays change the motion:
 * they shorten velocity.y so the box stops at the surface below.
 */
using UnityEngine;

public class AssetController : RaycastController
{
    /// <summary>
    /// Rewritten by each Move; the four flags are cleared there, but the collider references keep
    /// their last value until ResetObjects is called.
    /// </summary>
    public CollisionInfo collisions;
    [HideInInspector]
    public Vector2 moveInput;


    public override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Origins must be refreshed before casting because the rays start from the box's current
    /// corners. The x part of the translation is taken only when input.x is nonzero, so with no
    /// horizontal input the box does not move sideways even if velocity.x is set.
    /// </summary>
    public void Move(Vector3 velocity, Vector2 input)
    {
        UpdateRaycastOrigins();
        collisions.Reset();
        collisions.velocityOld = velocity;
        moveInput = input;

        HorizontalCollisions(ref velocity);

        if (velocity.y != 0)
        {
            VerticalCollisions(ref velocity);
        }

        float moveX = 0f;
        if (input.x != 0)
            moveX = velocity.x;

        transform.Translate(moveX, velocity.y, 0);
    }

    private void HorizontalCollisions(ref Vector3 velocity)
    {
        // Each side casts one ray per row, stepping up from the bottom corners. Each ray starts
        // 0.1 inside the box and reaches 0.2, so contact within about 0.1 of the edge is detected
        // without changing velocity.
        float probeLength = 0.2f;

        for (int i = 0; i < horizontalRayCount; i++)
        {
            Vector2 rayOriginLeft = raycastOrigins.bottomLeft;
            rayOriginLeft += Vector2.up * (horizontalRaySpacing * i);
            RaycastHit2D hitLeft = Physics2D.Raycast(rayOriginLeft + new Vector2(0.1f, 0f), Vector2.left, probeLength, collisionMask);

            Vector2 rayOriginRight = raycastOrigins.bottomRight;
            rayOriginRight += Vector2.up * (horizontalRaySpacing * i);
            RaycastHit2D hitRight = Physics2D.Raycast(rayOriginRight + new Vector2(-0.1f, 0f), Vector2.right, probeLength, collisionMask);

            Debug.DrawRay(rayOriginLeft, Vector2.left * probeLength, Color.red);
            Debug.DrawRay(rayOriginRight, Vector2.right * probeLength, Color.blue);
            if (hitLeft)
            {   
                // Left
                collisions.left = true;
                if (collisions.left)
                {
                    collisions.colliderLeft = hitLeft.transform.gameObject;
                }

            }

            if (hitRight)
            {
                //Right
                collisions.right = true;
                if (collisions.right)
                {
                    collisions.colliderRight = hitRight.transform.gameObject;
                }

            }
        }
    }

    private void VerticalCollisions(ref Vector3 velocity)
    {
        float probeLength = 0.2f;
        // Downward rays reach one step's movement plus the skin width, so a surface is found
        // before the box would pass through it.
        float rayLength = Mathf.Abs(velocity.y) + skinWidth;
        float directionSign = Mathf.Sign(velocity.y);
        for (int i = 0; i < verticalRayCount; i++)
        {
            Vector2 rayOriginUp = raycastOrigins.topLeft;
            rayOriginUp += Vector2.right * (verticalRaySpacing * i);
            RaycastHit2D hitUp = Physics2D.Raycast(rayOriginUp, Vector2.up, probeLength, collisionMask);

            Vector2 rayOriginDown = raycastOrigins.bottomLeft;
            rayOriginDown += Vector2.right * (verticalRaySpacing * i);
            RaycastHit2D hitDown = Physics2D.Raycast(rayOriginDown, Vector2.down, rayLength, collisionMask);

            Debug.DrawRay(rayOriginUp, Vector2.up * probeLength, Color.red);
            Debug.DrawRay(rayOriginDown, Vector2.down * probeLength, Color.blue);

            if (hitUp)
            {
                //Up
                collisions.above = true;
                if (collisions.above)
                {
                    collisions.colliderAbove = hitUp.transform.gameObject;
                }

            }

            if (hitDown)
            {
                //Down
                velocity.y = (hitDown.distance - skinWidth) * directionSign;
                rayLength = hitDown.distance;
                collisions.below = true;
                if (collisions.below)
                {
                    collisions.colliderBelow = hitDown.transform.gameObject;
                }

            }
        }
    }

    public struct CollisionInfo
    {
        public bool above, below;
        public bool left, right;

        public GameObject colliderAbove;
        public GameObject colliderBelow;
        public GameObject colliderLeft;
        public GameObject colliderRight;

        public Vector3 velocityOld;
        public int faceDir;

        /// <summary>
        /// Clears only the flags; the collider references are cleared separately by ResetObjects.
        /// </summary>
        public void Reset()
        {
            above = below = false;
            left = right = false;
        }

        public void ResetObjects()
        {
            colliderBelow = colliderAbove = colliderRight = colliderLeft =  null;
        }
    }

}
