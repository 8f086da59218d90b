/*
 * Each physics step reads Toby's input, turns it into a velocity and hands that velocity to the
 * CharacterController2D, then updates animation, sound and the flags that other objects read.
 * Movement follows one of two paths. While the transform has any child (the bubble form), it uses
 * Bubblegravity and repeated hops. Otherwise it walks on foot with crouching, timed jumps,
 * mushroom jumps, action, interaction and push-back. The velocity, the jump timestamps,
 * isJump/jumpDirection (set by EnvironmentJump) and isPushBack (set by PushBack) carry state
 * between steps. Start must run before the first FixedUpdate, because gravity and jump velocity
 * are computed there.
 */
using UnityEngine;
using System;

/// <summary>
/// Adding this component also adds a CharacterController2D and an AudioManager, which Start then
/// fetches with GetComponent.
/// </summary>
[RequireComponent(typeof(CharacterController2D))]
[RequireComponent(typeof(AudioManager))]

public class Toby : PlayerClass
{
    /// <summary>
    /// One generator picks from both the action and the mushroom clip lists; Next(0, 3) on a list
    /// of three clips returns 0, 1 or 2.
    /// </summary>
    private System.Random randomer;

    //Private object for character controller
    private CharacterController2D controller;

    // Raw horizontal and jump input of the player
    public Vector2 input;

    // basic of all velocity
    public Vector3 velocity;
    //maximum of jump height that you can get by jump normaly ints.
    public float maxJumpHeight;

    // Multiplier for the mushroom jump with normaly ints
    public float mushRoomJumpMultiplier;
    /// <summary>
    /// Passed to controller.Move instead of the player's input on the step a mushroom jump starts.
    /// </summary>
    public Vector2 mushroomJumpDirection;

    // Movement speed of the player with normaly ints
    public float moveSpeed;

    // Gravity of the player, derived from jump height and time to apex
    private float gravity;
    /// <summary>
    /// Replaces gravity while the player is in bubble form, so the fall rate there does not depend
    /// on maxJumpHeight.
    /// </summary>
    public float Bubblegravity;
    /// <summary>
    /// Only its y is read: each bubble hop sets velocity.y to it.
    /// </summary>
    public Vector3 bubbleVelocity;

     // Velocity of the jump
    private float maxJumpVelocity;

    //Time for apex when going up
    public float timeToJumpApex = 0.4f;

    // Player position, where player is
    private Vector2 playerposition;

    //Determine size where crouch times is doing 
    public Vector2 crouchboxsize;
    public Vector2 crouchboxoffset;

    // Size of the player where always else
    public Vector2 standingboxsize;
    public Vector2 standingboxoffset;

    //Determents box collider which in it will do size changes on crouch
    private BoxCollider2D boxcollider;
    public GameObject PlayerPassTroughCollider;

    //times how mony seconds it takes between jumps
    private float jumptime;
    /// <summary>
    /// jumptime holds the Time.time of the last jump and jumptimerunner the current time. A jump
    /// needs their gap to exceed jumpgoaltimer, a mushroom jump mushroomjumptimergoal. Example:
    /// last jump at 3.0 s, goal 0.5 s; a press at 3.4 s is ignored, one at 3.6 s jumps.
    /// </summary>
    private float jumptimerunner;
    public float jumpgoaltimer;
    public float mushroomjumptimergoal;
    
    // Collision detectors
    public bool mushroomTouch;
    public bool collisionstate;
    public bool jumpIsAllowed;
    public bool crouching;
    public bool moving;

    // Sounds of the player
    public float mushroomjumpsoundvolume;
    public float soundeffectvolume;
    private AudioManager audiomanager;
    public AudioSource Audio;
    public AudioClip steps1;
    public AudioClip action1;
    public AudioClip action2;
    public AudioClip action3;
    public AudioClip crouch;
    public AudioClip mushroom1;
    public AudioClip mushroom2;
    public AudioClip mushroom3;

    // lists of sounds
    private System.Collections.Generic.List<AudioClip> actionsoundlist;
    private System.Collections.Generic.List<AudioClip> mushroomsoundlist;

    // animation stuff
    public Animator animator;
    /// <summary>
    /// Each value is written to the animator's AnimationSwitchValue float, so the last one written
    /// in a physics step is what the animator receives.
    /// </summary>
    public float AnimationIDLE;
    public float AnimationRUN;
    public float AnimationJUMP;
    public float AnimationCROUCHIDLE;
    public float AnimationCROUCH;
    public float AnimationACTION;
    public float AnimationINTERACTION;
    public float AnimationINTERACTIONwindmill;
    public float AnimationINTERACTIONlever;
    public float AnimationINTERACTIONrope;
    /// <summary>
    /// Set by EnvironmentJump and cleared in Move once vertical velocity is exactly zero.
    /// </summary>
    private bool isJump;
    /// <summary>
    /// Only x is read after EnvironmentJump; Move adds it to the horizontal input every step of the
    /// environment jump.
    /// </summary>
    public Vector2 jumpDirection;
    private bool isPushBack;
    private float pushbackSpeed = 0.5f;
    /// <summary>
    /// Holds the tag last passed to ActiveObject; Move compares it with "WindMill", "Rope", "Lever"
    /// and "Windmill".
    /// </summary>
    public string objectToActivate = string.Empty;
    // Key bindings of the key config menu
    private KeyMapping keys;

    // Use this for initialization
    void Start()
    {
        randomer = new System.Random();
        controller = GetComponent<CharacterController2D>();
        keys = Camera.main.GetComponent<KeyMapping>();
        // Constant acceleration that peaks at maxJumpHeight after timeToJumpApex. Example: height
        // 2, time 0.4 gives -(4) / 0.16 = -25.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        // Launch speed that reaches that apex: 25 * 0.4 = 10 with the numbers above.
        maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        boxcollider = GetComponent<BoxCollider2D>();
        audiomanager = GetComponent<AudioManager>();
        actionsoundlist = new System.Collections.Generic.List<AudioClip>();
        actionsoundlist.Add(action1);
        actionsoundlist.Add(action2);
        actionsoundlist.Add(action3);
        mushroomsoundlist = new System.Collections.Generic.List<AudioClip>();
        mushroomsoundlist.Add(mushroom1);
        mushroomsoundlist.Add(mushroom2);
        mushroomsoundlist.Add(mushroom3);
        // Stops physics contacts between this object's box and the pass-through object's box.
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), PlayerPassTroughCollider.GetComponent<BoxCollider2D>());
    }
    // Called every fixed physics step
    void FixedUpdate()
    {
        // Idle is set first so that any later PlayAnimation call in Move overrides it. The last call
        // in a step wins.
        PlayAnimation(AnimationIDLE);
        Move();
    }

    void PlayAnimation(float animationvalue)
    {
        animator.SetFloat("AnimationSwitchValue", animationvalue);
    }
    public void mushroomJump(float mushroomJumpMulti, Vector2 mushroomJumpDirectionVector2)
    {
        // Each mushroom jump plays one of the three mushroom clips, chosen at random.
        audiomanager.PlaySoundEffect( Audio, mushroomsoundlist[randomer.Next(0, mushroomsoundlist.Count)], mushroomjumpsoundvolume, mushroomjumptimergoal);
        PlayAnimation(AnimationJUMP);
        jumpIsAllowed = false;
        // When called from Move, jumptimerunner has just been set to Time.time, so this stamps the
        // jump and starts the mushroom cooldown.
        jumptime = jumptimerunner;
        // Example: maxJumpVelocity 10 and multiplier 1.5 give 15; one step of gravity at 0.02 s
        // then takes off 0.5, leaving 14.5.
        velocity.y = maxJumpVelocity * mushroomJumpMulti;
        velocity.y += gravity * Time.deltaTime;
        // Moves at once. Move then goes on and calls controller.Move again in the same step, after
        // gravity is added once more.
        controller.Move(velocity * Time.deltaTime, mushroomJumpDirectionVector2);
        if (controller.collisions.above || controller.collisions.below)
        {
            velocity.y = 0;
        }
    }

    /// <summary>
    /// Only stores the jump; the next FixedUpdate applies it. Example: force 8, direction (0.5, 1)
    /// gives jumpDirection.x 4 and velocity.y 8.
    /// </summary>
    public void EnvironmentJump(float jumpForce, Vector2 direction)
    {
        isJump = true;
        jumpDirection = direction;
        jumpDirection.x = direction.x * jumpForce;
        velocity.y = jumpForce * direction.y;
    }

    public void PushBack(float timeBeforePushBack, float speed)
    {
        pushbackSpeed = speed;
        // Invoke looks the method up by name, so the string must match PushingBack exactly. The
        // push starts timeBeforePushBack seconds later.
        Invoke("PushingBack", timeBeforePushBack);
    }

    private void PushingBack()
    {
        isPushBack = true;
    }

    public void UnPushBack()
    {
        isPushBack = false;
        // Cancels a pending delayed start, so a PushBack issued before this call cannot switch the
        // push back on afterwards.
        CancelInvoke("PushingBack");
    }

    private void Move()
    {
        SpriteRenderer flipspriterenderer = GetComponent<SpriteRenderer>();
        // Axis and keys are summed, then clamped. Example: stick fully right plus the right key
        // gives 2, clamped to 1; left and right keys together with the stick centred give 0.
        input = new Vector2(Mathf.Clamp(Input.GetAxisRaw("HorizontalToby") + (Input.GetKey(keys.rightToby) ? 1 : 0) - (Input.GetKey(keys.leftToby) ? 1 : 0), -1, 1), Input.GetAxisRaw("JumpToby"));
        // The jump axis counts too, so horizontal velocity is cleared only when both axes are
        // zero.
        if (input != Vector2.zero)
        {
            moving = true;
        }
        else
        {
            moving = false;
            input.x = 0;
            velocity.x = 0;
        }
        if (isJump)
        {
            if (input.x != 0) {
                // Signs are found by dividing by the absolute value. Example: input 1 with
                // jumpDirection.x 3 halves input to 0.5, then adds 3 for 3.5. Input -1 instead
                // lowers jumpDirection.x to 2.925 and gives 1.925.
                float sign = input.x / System.Math.Abs(input.x);
                float jumpDirectionSign = jumpDirection.x / System.Math.Abs(jumpDirection.x);
                if(sign == jumpDirectionSign) {
                    input.x /= 2;
                } else {
                    jumpDirection.x += 0.075f * input.x;
                }
            }
            input.x += jumpDirection.x;
            // Velocity.y is zeroed only after a controller contact above or below, so the
            // environment jump lasts until the player hits a ceiling or lands.
            if (System.Math.Abs(velocity.y) <= 0)
            {
                isJump = false;
                jumpDirection = Vector2.zero;
            }
        }
        // for the bubble transform player
        if (transform.childCount > 0)
        {
            // moving left or right
            velocity.x = input.x * moveSpeed;
            //for flipping sprite
            if (velocity.x > 0)
            {
                flipspriterenderer.flipX = false;
                PlayAnimation(AnimationRUN);

            }
            else if (velocity.x < 0)
            {
                flipspriterenderer.flipX = true;
                PlayAnimation(AnimationRUN);
            }
            //for jumping up
            if (Input.GetButton("JumpToby") || Input.GetAxisRaw("JumpToby") > 0.2f || Input.GetKey(keys.jumpToby))
            {
                // Bubble hops read the held button and skip the ground check, so holding jump
                // repeats a hop every jumpgoaltimer seconds, even in mid-air.
                jumptimerunner = Time.time;
                if (jumptimerunner - jumptime > jumpgoaltimer)
                {
                    PlayAnimation(AnimationJUMP);
                    jumptime = jumptimerunner;
                    velocity.y = bubbleVelocity.y;
                }
            }
            //for going downwards
            velocity.y += Bubblegravity * Time.deltaTime;

            controller.Move(velocity * Time.deltaTime, input);
            // As on foot, contact stops the fall from building up and ends an isJump.
            if (controller.collisions.above || controller.collisions.below)
            {
                velocity.y = 0;
            }
            // for crouching
            if (Input.GetButton("CrouchToby") || Input.GetAxisRaw("CrouchToby") > 0.2f || Input.GetKey(keys.crouchToby))
            {
                // In bubble form, crouching only sets the flag and the animation; the collider
                // keeps its size.
                crouching = true;
                PlayAnimation(AnimationCROUCHIDLE);
            }
            else
            {
                crouching = false;
            }

        }
        else
        {
            jumptimerunner = Time.time;
            // mushroomTouch comes from CollisionDetector at the end of the previous step, so the
            // bounce uses last step's contact.
            if (jumptimerunner - jumptime > mushroomjumptimergoal && mushroomTouch)
            {
                mushroomJump(mushRoomJumpMultiplier, mushroomJumpDirection);
            }

            if (Input.GetButton("CrouchToby") || Input.GetAxisRaw("CrouchToby") > 0.2f || Input.GetKey(keys.crouchToby))
            {
                // StandUp is passed both sizes in each branch that keeps the player crouched.
                controller.StandUp(standingboxsize, crouchboxsize);
                crouching = true;
                PlayAnimation(AnimationCROUCHIDLE);
                boxcollider.size = crouchboxsize;
                boxcollider.offset = crouchboxoffset;
                // Rerun after every change of the box's size and offset, in both the crouch branch
                // and the stand branch.
                controller.CalculateRaySpacing();
                controller.UpdateRaycastOrigins();
                // Crouch-walking moves at half speed: input 1 with moveSpeed 6 gives 3.
                velocity.x = input.x * moveSpeed / 2;
                if (velocity.x > 0)
                {
                    flipspriterenderer.flipX = false;
                    PlayAnimation(AnimationCROUCH);
                }
                else if (velocity.x < 0)
                {
                    flipspriterenderer.flipX = true;
                    PlayAnimation(AnimationCROUCH);
                }
            }
            else if (!controller.collisions.cannotStand)
            {
                // Restores the standing box only when the controller does not report cannotStand.
                crouching = false;
                boxcollider.size = standingboxsize;
                boxcollider.offset = standingboxoffset;
                controller.CalculateRaySpacing();
                controller.UpdateRaycastOrigins();
            }
            else if (controller.collisions.cannotStand)
            {
                // Crouch is released but there is no room to stand: the player stays crouched at
                // half speed, and the box is not resized here.
                controller.StandUp(standingboxsize, crouchboxsize);
                PlayAnimation(AnimationCROUCHIDLE);
                crouching = true;
                velocity.x = input.x * moveSpeed / 2;
                if (velocity.x > 0)
                {
                    flipspriterenderer.flipX = false;
                    PlayAnimation(AnimationCROUCH);
                }
                else if (velocity.x < 0)
                {
                    flipspriterenderer.flipX = true;
                    PlayAnimation(AnimationCROUCH);
                }
            }
            // Only the standing branch clears crouching, so full-speed running and its animation
            // follow it.
            if (!crouching)
            {
                velocity.x = input.x * moveSpeed;
                if (velocity.x > 0)
                {
                    flipspriterenderer.flipX = false;
                    PlayAnimation(AnimationRUN);
                }
                else if (velocity.x < 0)
                {
                    flipspriterenderer.flipX = true;
                    PlayAnimation(AnimationRUN);
                }
            }
            // GetButtonDown fires once per press, but an analog jump axis above 0.2 keeps this
            // true every step while held. The timer and the ground check still gate it.
            if (Input.GetButtonDown("JumpToby") || Input.GetAxisRaw("JumpToby") > 0.2f || Input.GetKeyDown(keys.jumpToby))
            {
                jumptimerunner = Time.time;

                // collisions.below comes from the previous controller.Move, so a jump needs ground
                // contact on the prior step.
                if (jumptimerunner - jumptime > jumpgoaltimer && controller.collisions.below)
                {
                    PlayAnimation(AnimationJUMP);
                    jumptime = jumptimerunner;
                    velocity.y = maxJumpVelocity;
                }
            }
            if (Input.GetButtonDown("ActionToby") || Input.GetAxisRaw("ActionToby") > 0.2f || Input.GetKeyDown(keys.actionToby))
            {
                audiomanager.PlaySoundEffect( Audio, actionsoundlist[randomer.Next(0, actionsoundlist.Count)], soundeffectvolume, 0.5f );
                // A held button keeps the line above firing; the hit comes once per press
                if (activeObject != null && (Input.GetButtonDown("ActionToby") || Input.GetKeyDown(keys.actionToby)))
                {
                    activeObject.Damaged("Toby");
                }
                PlayAnimation(AnimationACTION);
            }
            // Windmill and rope animations play while interact is held. The else-if chain means
            // the press-only animations run only when neither of those matches.
            if (objectToActivate == "WindMill" && (Input.GetButton("InteractToby") || Input.GetKey(keys.interactToby)))
            {
                PlayAnimation(AnimationINTERACTIONwindmill);
            }
            else if (objectToActivate == "Rope" && (Input.GetButton("InteractToby") || Input.GetKey(keys.interactToby)))
            {
                Debug.Log("here");
                PlayAnimation(AnimationINTERACTIONrope);
            }
            else if (Input.GetButtonDown("InteractToby") || Input.GetKeyDown(keys.interactToby))
            {
                if (objectToActivate == string.Empty || objectToActivate == null)
                {
                    PlayAnimation(AnimationINTERACTION);
                }
                else if (objectToActivate == "Lever")
                {
                    PlayAnimation(AnimationINTERACTIONlever);
                }
            }
            // Used once per press; the lift's crank, tagged Windmill, every step while held, as the
            // lift moves one step a call
            if (activeObject != null && (Input.GetButtonDown("InteractToby") || Input.GetKeyDown(keys.interactToby)
                || objectToActivate == "Windmill" && (Input.GetButton("InteractToby") || Input.GetKey(keys.interactToby))))
            {
                activeObject.Using("Toby");
            }
            if (isPushBack)
            {
                // The push always drives toward negative x, whatever the facing. Example:
                // moveSpeed 6 and speed 0.5 give -3. Zeroing y first leaves only one step of
                // gravity.
                velocity.x = -1f * pushbackSpeed * moveSpeed;
                velocity.y = 0;
            }
            // Collision detection implementation
            velocity.y += gravity * Time.deltaTime;
            controller.Move(velocity * Time.deltaTime, input);

            // Clearing y on contact keeps gravity from building up while grounded, and a zero y is
            // also what ends isJump on the next step.
            if (controller.collisions.above || controller.collisions.below)
            {
                velocity.y = 0;
            }
        }

        //for ground checking 
        CollisionDetector(controller.collisions.VerticalCollision, controller.collisions.HorizontalCollision);

        // What the boxes, spooky areas and the basket read through GetCharInfo
        charInfo.isPushBack = isPushBack;
        charInfo.isCrouching = crouching;
        charInfo.interactIsPressed = Input.GetButton("InteractToby") || Input.GetKey(keys.interactToby);
        charInfo.actionIsPressed = Input.GetButton("ActionToby") || Input.GetAxisRaw("ActionToby") > 0.2f || Input.GetKey(keys.actionToby);
        // True while the side contact is tagged Box and there is any horizontal input.
        charInfo.isPushing = controller.collisions.HorizontalCollision != null && controller.collisions.HorizontalCollision.tag == "Box" && input.x != 0;
    }

    public override void ActiveObject(string tag)
    {
        // Only records the tag; Move decides what the tag triggers, on the next steps.
        objectToActivate = tag;
    }

    // The collision checker for the player
    void CollisionDetector(GameObject VerticalCollision, GameObject HorizontalCollision)
    {
        // The vertical pass runs first, then the horizontal pass, which can set the same flags
        // again. A vertical contact with an unlisted tag leaves both flags at their previous
        // values.
        if (VerticalCollision != null)
        {
            //flags the player with the floor for jump
            switch (VerticalCollision.tag)
            {
                case ("Floor"):
                case ("Box"):
                case ("Rock"):
                case ("Stone"):
                case ("Plank"):
                    // Both flags need collisions.below as well as a matching tag.
                    if (controller.collisions.below)
                    {
                        jumpIsAllowed = true;
                    }
                    else
                    {
                        jumpIsAllowed = false;
                        VerticalCollision = null;
                    }
                    break;
                //flags the player with the floor for the mushroom jump
                case ("Mushroom"):
                    if (controller.collisions.below)
                    {
                        mushroomTouch = true;
                    }
                    else
                    {
                        mushroomTouch = false;
                        VerticalCollision = null;
                    }
                    break;
            }
        } else{
            // No vertical contact at all clears both flags before the horizontal pass.
            mushroomTouch = false;
            jumpIsAllowed = false;
        }

        // Example: standing on a Mushroom while touching a Box from the side sets mushroomTouch in
        // the first pass and jumpIsAllowed in this one.
        if (HorizontalCollision != null)
        {
            //flags the player with the floor for jump
            switch (HorizontalCollision.tag)
            {
                case ("Floor"):
                case ("Box"):
                case ("Rock"):
                case ("Stone"):
                case ("Plank"):
                    if (controller.collisions.below)
                    {
                        jumpIsAllowed = true;
                    }
                    else
                    {
                        jumpIsAllowed = false;
                        VerticalCollision = null;
                    }
                    break;
                //flags the player with the floor for the mushroom jump
                case ("Mushroom"):
                    if (controller.collisions.below)
                    {
                        mushroomTouch = true;
                    }
                    else
                    {
                        mushroomTouch = false;
                        VerticalCollision = null;
                    }
                    break;
            }
        }
    }
}
