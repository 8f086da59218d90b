using UnityEngine;

/// <summary>
/// A box that players push sideways and that, when isBreakable is set, cracks and breaks after
/// enough hits.
/// </summary>
public class MovableObjectBehavior : Object
{

    //data members
    public GameObject leftCollision;
    public GameObject rightCollision;
    public GameObject topCollision;
    public GameObject bottomCollision;
    public GameObject boxPosition;
    public int health = 2;
    public AudioClip boxMove;
    public AudioClip boxhit;
    public float pushSpeed;
    public bool isSomeThingFront;
    public bool isBreakable;
    public bool isTobyCanPush;
    public bool isHit;
    /// <summary>
    /// Animator value for the cracked state; it is sent as the "BoxValue" integer.
    /// </summary>
    public int ANIMATIONCRACKED;
    public int ANIMATIONBREAK;
    private Toby toby;
    private Mindy mindy;
    private Animator animator;
    private SpriteRenderer spriteRend;

    void Start()
    {
        //set beginning data
        spriteRend = GetComponentInChildren<SpriteRenderer>();
        animator = GetComponentInChildren<Animator>();
        isHit = false;
        // Needs scene objects named exactly "Toby" and "Mindy", or Find returns null and the next
        // call throws.
        toby = GameObject.Find("Toby").GetComponent<Toby>();
        mindy = GameObject.Find("Mindy").GetComponent<Mindy>();
    }

    // Update is called once per frame
    void Update()
    {
        //value to add to laten vector
        float boxPushValue = 0;

        //check if an player has collision on one of the sides
        if (Mathf.Abs(CollisionPositionY(bottomCollision)) > 0.1)
        {
            //check if you from the left can push and the Player in the left collision is Toby and moving and walking into the box
            if (IsPushable(leftCollision, rightCollision))
            {
                // Only the pushing state of the character at this side changes here; the box moves
                // whether or not the character is named.
                if (leftCollision.GetComponent<MovableObjectCollisionBehavior>().isToby)
                {
                    if (toby.GetCharInfo().isPushing && Mathf.Abs(toby.velocity.x) > 0.0f)
                    {
                        toby.setPushing(true);
                    }
                    else
                    {
                        toby.setPushing(false);
                    }

                }
                //check if you from the left can push and the Player in the left collision is Mindy and moving and walking into the box
                else if (leftCollision.GetComponent<MovableObjectCollisionBehavior>().isMindy)
                {
                    if (mindy.GetCharInfo().isPushing && Mathf.Abs(mindy.velocity.x) > 0.0f)
                    {
                        mindy.setPushing(true);
                    }
                    else
                    {
                        mindy.setPushing(false);
                    }
                }
                // This is the sign of the probe offset, so it is always -1 or +1; for example an
                // offset of -0.8 gives -1.
                boxPushValue = CollisionPositionX(leftCollision) / Mathf.Abs(CollisionPositionX(leftCollision));
            }

            //check if you from the right can push and the Player in the right collision is Toby and moving and walking into the box
            if (IsPushable(rightCollision, leftCollision))
            {
                if (rightCollision.GetComponent<MovableObjectCollisionBehavior>().isToby)
                {
                    if (toby.GetCharInfo().isPushing && Mathf.Abs(toby.velocity.x) > 0.0f)
                    {
                        toby.setPushing(true);
                    }
                    else
                    {
                        toby.setPushing(false);
                    }
                }
                //check if you from the right can push and the Player in the right collision is Mindy and moving and walking into the box
                else if (rightCollision.GetComponent<MovableObjectCollisionBehavior>().isMindy)
                {
                    if (mindy.GetCharInfo().isPushing && Mathf.Abs(mindy.velocity.x) > 0.0f)
                    {
                        mindy.setPushing(true);
                    }
                    else
                    {
                        mindy.setPushing(false);
                    }
                }
                // Runs after the left check, so when both sides qualify in one frame the right
                // side's direction wins.
                boxPushValue = CollisionPositionX(rightCollision) / Mathf.Abs(CollisionPositionX(rightCollision));
            }
        }
        else if (Mathf.Abs(CollisionPositionY(rightCollision)) > 0.1)
        {
            //check if you from the top can push and the Player in the top collision is Toby and moving and walking into the box
            if (IsPushable(topCollision, bottomCollision))
            {
                if (topCollision.GetComponent<MovableObjectCollisionBehavior>().isToby)
                {
                    if (toby.GetCharInfo().isPushing && Mathf.Abs(toby.velocity.x) > 0.0f)
                    {
                        toby.setPushing(true);
                    }
                    else
                    {
                        toby.setPushing(false);
                    }
                }
                //check if you from the top can push and the Player in the top collision is Mindy and moving and walking into the box
                else if (topCollision.GetComponent<MovableObjectCollisionBehavior>().isMindy)
                {
                    if (mindy.GetCharInfo().isPushing && Mathf.Abs(mindy.velocity.x) > 0.0f)
                    {
                        mindy.setPushing(true);
                    }
                    else
                    {
                        mindy.setPushing(false);
                    }
                }
                // Offsets in X only, so with this orientation the box is still moved along the X
                // axis.
                boxPushValue = CollisionPositionX(topCollision) / Mathf.Abs(CollisionPositionX(topCollision));
            }

            //check if you from the bottom can push and the Player in the bottom collision is Toby and moving and walking into the box
            if (IsPushable(bottomCollision, topCollision))
            {
                if (bottomCollision.GetComponent<MovableObjectCollisionBehavior>().isToby)
                {
                    if (toby.GetCharInfo().isPushing && Mathf.Abs(toby.velocity.x) > 0.0f)
                    {
                        toby.setPushing(true);
                    }
                    else
                    {
                        toby.setPushing(false);
                    }
                }
                //check if you from the bottom can push and the Player in the top bottom is Mindy and moving and walking into the box
                else if (bottomCollision.GetComponent<MovableObjectCollisionBehavior>().isMindy)
                {
                    if (mindy.GetCharInfo().isPushing && Mathf.Abs(mindy.velocity.x) > 0.0f)
                    {
                        mindy.setPushing(true);
                    }
                    else
                    {
                        mindy.setPushing(false);
                    }
                }
                boxPushValue = CollisionPositionX(bottomCollision) / Mathf.Abs(CollisionPositionX(bottomCollision));
            }
        }

        //turn value into position of the box
        if (boxPushValue != 0)
        {   //move box if value is not 0
			//change sound
            GetComponent<AudioManager>().PlaySoundEffect (GetComponent<AudioSource>(),boxMove, AudioManager.soundVolume, 0.5f);
            // The move is a fixed step each frame, not scaled by Time.deltaTime, so push speed
            // depends on the frame rate. It is along world X, as boxPushValue is, however the box
            // is turned.
            transform.Translate(Vector2.left * pushSpeed * boxPushValue, Space.World);
        }
        else if (isHit == false) {
			//stop sound
			GetComponent<AudioSource>().Stop ();
		}
    }

    //check if the players push side is True and the other side is False
    private bool IsPushable(GameObject thisSide,GameObject otherSide){
        // A side can push only when it is pushing and the opposite side holds no player and no
        // blocking object, so a box pressed from both sides, or against a wall, stays still.
        return thisSide.gameObject.GetComponent<MovableObjectCollisionBehavior>().isPushing && !(otherSide.gameObject.GetComponent<MovableObjectCollisionBehavior>().isPlayer || otherSide.gameObject.GetComponent<MovableObjectCollisionBehavior>().isSomeThingInfront);
    }

    //check of main character can push
    private bool IsMindyAction(GameObject col){
        return col.gameObject.GetComponent<MovableObjectCollisionBehavior>().isMindy && Input.GetButtonDown("ActionMindy");
    }

    //check of main character can push
    private bool IsTobyAction(GameObject col1, GameObject col2){
        return (col1.gameObject.GetComponent<MovableObjectCollisionBehavior>().isToby || col2.gameObject.GetComponent<MovableObjectCollisionBehavior>().isToby) && Input.GetButtonDown("ActionToby");
    }



    //Y Position
    private float CollisionPositionY(GameObject col){
        // the first check we can not have an difference of 0 so we coverted it to 0.001f
        if(col.transform.position.y-boxPosition.transform.position.y == 0){
            // A zero offset becomes 0.001 so the value is never exactly zero.
            return 0.001f;
        }
        //bottom is measured and setted here
        else{
            return col.transform.position.y-boxPosition.transform.position.y;
        }
    }

    //X position
    private float CollisionPositionX(GameObject col){
        //left or right is measured and setted here
       return col.transform.position.x-boxPosition.transform.position.x;
    }

    /// <summary>
    /// isHit blocks any further damage until ResetAttackCooldown clears it one second later, so
    /// quick repeated hits count only once.
    /// </summary>
    public override void Damaged(string actor)
    {
        if (isBreakable && isHit == false)
        {
            isHit = true;
            //Invoke the class attacked for certain times and call the function ResetAttackCooldown //
            Invoke("ResetAttackCooldown", 1);
            PlayAnimation(ANIMATIONCRACKED);
            GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(), boxhit, AudioManager.soundVolume, 0.5f);
            // Starting at health 2, the first hit only cracks the box and the second breaks it.
            health = health - 1;
            if (health <= 0)
            {
                Destroyed();
            }

        }
    }

    public override void Destroyed()
    {
        PlayAnimation(ANIMATIONBREAK);
        // The half-second delay lets the break animation play before the object is removed.
        Destroy(gameObject, 0.5f);
    }

    public override void Using(string actor)
    {
        
    }

    public void PlayAnimation(int AnimationToPlay)
    {
        animator.SetInteger("BoxValue", AnimationToPlay);
    }

    private void ResetAttackCooldown()
    {
        isHit = false;
    }
}
