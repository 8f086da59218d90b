/*
 * Drives the Mindy character each physics step by reading her axes and bound keys and turning them
 * into a velocity. That velocity goes to the CharacterController2D, which moves her with
 * collision, and its contact results are read back. While the object has a child transform, Move
 * uses Bubblegravity and bubbleVelocity; otherwise it runs ground play with crouching, timed
 * jumps, mushroom launches, action and interaction. Other objects steer her through
 * EnvironmentJump, PushBack, UnPushBack, mushroomJump and ActiveObject, which set fields the next
 * Move reads, and after moving CollisionDetector updates her flags and charInfo is filled.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(CharacterController2D))]
[RequireComponent(typeof(AudioManager))]

public class Mindy : PlayerClass
{
    private System.Random randomer;
    private CharacterController2D controller;
    public Vector2 input;
    public Vector3 velocity;
    public float maxJumpHeight;
    public float mushRoomJumpMultiplier;
    public Vector2 mushroomJumpDirection;
    public float moveSpeed;
    private float gravity;
    public float Bubblegravity;
    public Vector3 bubbleVelocity;
    private float maxJumpVelocity;
    private Vector2 playerposition;

    public Vector2 crouchboxsize, crouchboxoffset, standingboxsize, standingboxoffset;
    private BoxCollider2D boxcollider;
    public GameObject PlayerPassTroughCollider;
    /// <summary>
    /// jumptime holds the Time.time of the last jump or mushroom launch, and jumptimerunner the
    /// latest Time.time sample. Their difference is compared with jumpgoaltimer and
    /// mushroomjumptimergoal to space jumps apart.
    /// </summary>
    private float jumptime;
    private float jumptimerunner;
    public float jumpgoaltimer;
    public float mushroomjumptimergoal;

    public bool mushroomTouch;
    public bool collisionstate;
    public bool jumpIsAllowed;
    public bool crouching;
    public bool moving;
    public float mushroomjumpsoundvolume, soundeffectvolume;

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
    private List<AudioClip> actionsoundlist;
    private List<AudioClip> mushroomsoundlist;

    public Animator animator;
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

    private bool isJump = false;
    public Vector2 jumpDirection;
    private bool isPushBack = false;

    public float timeToJumpApex = .4f;


    /// <summary>
    /// Set through ActiveObject and compared by tag name in Move to choose interaction animations
    /// and whether held use is allowed.
    /// </summary>
    public string objectToActivate = string.Empty;
    // Key bindings of the key config menu
    private KeyMapping keys;

    private float pushbackSpeed = 0.5f;



    // Use this for initialization
    void Start()
    {
        randomer = new System.Random();
        controller = GetComponent<CharacterController2D>();
        // Requires a KeyMapping on the main camera; its bindings are read every step.
        keys = Camera.main.GetComponent<KeyMapping>();
        // Jump kinematics: gravity = -2h/t² and launch speed = |gravity|·t reach height h after
        // time t. With maxJumpHeight 2 and timeToJumpApex 0.4, gravity is -25 and maxJumpVelocity
        // is 10.
        gravity = -(2 * maxJumpHeight) / Mathf.Pow(timeToJumpApex, 2);
        maxJumpVelocity = Mathf.Abs(gravity) * timeToJumpApex;
        boxcollider = GetComponent<BoxCollider2D>();
        audiomanager = GetComponent<AudioManager>();

        actionsoundlist = new List<AudioClip>();
        actionsoundlist.Add(action1);
        actionsoundlist.Add(action2);
        actionsoundlist.Add(action3);

        mushroomsoundlist = new List<AudioClip>();
        mushroomsoundlist.Add(mushroom1);
        mushroomsoundlist.Add(mushroom2);
        mushroomsoundlist.Add(mushroom3);
        // Her own box never collides with the pass-through object's box, so that object can
        // overlap her without blocking.
        Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), PlayerPassTroughCollider.GetComponent<BoxCollider2D>());
    }

    void FixedUpdate()
    {
        // Idle is set first each step; any later PlayAnimation call in Move overrides it, so the
        // last call wins.
        PlayAnimation(AnimationIDLE);

        Move();

    }

    private void PlayAnimation(float animationvalue)
    {
        animator.SetFloat("AnimationSwitchValue", animationvalue);
    }

    /// <summary>
    /// Launches at once: velocity.y becomes maxJumpVelocity times the multiplier, one gravity step
    /// is applied, and the controller moves her with the launch direction as input. Resetting
    /// jumptime restarts the mushroomjumptimergoal wait. When this is called from Move, Move's own
    /// gravity step and controller.Move run again in the same FixedUpdate.
    /// </summary>
    public void mushroomJump(float mushroomJumpMulti, Vector2 mushroomJumpDirectionVector2)
    {
        audiomanager.PlaySoundEffect(Audio, mushroomsoundlist[randomer.Next(0, mushroomsoundlist.Count)], mushroomjumpsoundvolume, mushroomjumptimergoal);
        PlayAnimation(AnimationJUMP);
        jumpIsAllowed = false;
        jumptime = jumptimerunner;
        velocity.y = maxJumpVelocity * mushroomJumpMulti;
        velocity.y += gravity * Time.deltaTime;
        controller.Move(velocity * Time.deltaTime, mushroomJumpDirectionVector2);

        if (controller.collisions.above || controller.collisions.below)
        {
            velocity.y = 0;
        }


    }

    /// <summary>
    /// Only sets state: jumpDirection.x becomes direction.x times jumpForce, jumpDirection.y keeps
    /// direction.y, and velocity.y becomes jumpForce times direction.y. For jumpForce 3 and
    /// direction (1, 2) that gives jumpDirection (3, 2) and velocity.y 6.
    /// </summary>
    public void EnvironmentJump(float jumpForce, Vector2 direction)
    {
        isJump = true;
        jumpDirection = direction;
        jumpDirection.x = direction.x * jumpForce;
        velocity.y = jumpForce * direction.y;
    }

    /// <summary>
    /// Pushback starts after timeBeforePushBack seconds through Invoke. UnPushBack clears it and
    /// cancels a pending start, so calling UnPushBack during the delay stops the push before it
    /// begins.
    /// </summary>
    public void PushBack(float timeBeforePushBack, float speed)
    {
        pushbackSpeed = speed;
        Invoke("PushingBack", timeBeforePushBack);
    }

    private void PushingBack()
    {
        isPushBack = true;
    }

    public void UnPushBack()
    {
        isPushBack = false;
        CancelInvoke("PushingBack");
    }

    private void Move()
    {

        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        // Horizontal input sums the HorizontalMindy axis and the bound left and right keys, then
        // clamps to -1..1, so axis plus key cannot exceed full speed. The y part is the raw
        // JumpMindy axis.
        input = new Vector2(Mathf.Clamp(Input.GetAxisRaw("HorizontalMindy") + (Input.GetKey(keys.rightMindy) ? 1 : 0) - (Input.GetKey(keys.leftMindy) ? 1 : 0), -1, 1), Input.GetAxisRaw("JumpMindy"));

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

        // During an environment jump, input along the jump is halved, and input against it bends
        // the drift by 0.075 times the input each step. The drift is added after clamping, so
        // input.x can leave -1..1: input 1 with drift 3 gives 0.5 + 3 = 3.5, and velocity.x
        // becomes 3.5 times moveSpeed.
        if (isJump)
        {
            if (input.x != 0)
            {
              
                var signOfMovement = input.x / System.Math.Abs(input.x);              
                // If jumpDirection.x is 0, this is 0/0, which is NaN and never equals the movement
                // sign, so the else branch runs.
                var signOfJump = jumpDirection.x / System.Math.Abs(jumpDirection.x);

                if (signOfMovement == signOfJump)
                {
                    input.x = input.x / 2;
                }
                else
                {
                    jumpDirection.x += 0.075f * input.x;
                }          
            }
            input.x += jumpDirection.x;

            // Ends only when velocity.y is exactly 0, which the contact check after
            // controller.Move sets.
            if (System.Math.Abs(velocity.y) == 0)
            {
                isJump = false;
                jumpDirection = Vector2.zero;
            }
        }

        // Any child transform switches to this mode, which uses Bubblegravity and bubbleVelocity
        // instead of the ground values.
        if (transform.childCount > 0)
        {

            velocity.x = input.x * moveSpeed;

            if (velocity.x > 0)
            {
                sprite.flipX = false;
                PlayAnimation(AnimationRUN);
            }
            else if (velocity.x < 0)
            {
                sprite.flipX = true;
                PlayAnimation(AnimationRUN);
            }

            // A held button jumps again whenever jumpgoaltimer has passed since the last jump,
            // with no ground check, so she can rise repeatedly in the air.
            if (Input.GetButton("JumpMindy") || Input.GetAxisRaw("JumpMindy") > 0.2f || Input.GetKey(keys.jumpMindy))
            {
                jumptimerunner = Time.time;

                if (jumptimerunner - jumptime > jumpgoaltimer)
                {
                    PlayAnimation(AnimationJUMP);
                    jumptime = jumptimerunner;
                    velocity.y = bubbleVelocity.y;
                }
               
            }
            velocity.y += Bubblegravity * Time.deltaTime;
            
            controller.Move(velocity * Time.deltaTime, input);
            // As on foot, contact stops the fall from building up and ends an isJump.
            if (controller.collisions.above || controller.collisions.below)
            {
                velocity.y = 0;
            }
           
            
            // Crouching here only sets the flag and animation; the collider keeps its size.
            if (Input.GetButton("CrouchMindy") || Input.GetAxisRaw("CrouchMindy") > 0.2f || Input.GetKey(keys.crouchMindy))
            {
                crouching = true;
                PlayAnimation(AnimationCROUCHIDLE);
            }
            else{
                crouching = false;
            }

        }
        else
        {
            jumptimerunner = Time.time;

           
            // mushroomTouch comes from CollisionDetector in the previous step, so the launch comes
            // one step after she lands on a mushroom.
            if (jumptimerunner - jumptime > mushroomjumptimergoal && mushroomTouch)
            {
                mushroomJump(mushRoomJumpMultiplier, mushroomJumpDirection);
            }

            if (Input.GetButton("CrouchMindy") || Input.GetAxisRaw("CrouchMindy") > 0.2f || Input.GetKey(keys.crouchMindy))
            {
                //Crouching 
                controller.StandUp(standingboxsize, crouchboxsize);
                crouching = true;
                PlayAnimation(AnimationCROUCHIDLE);              
                // The collider is resized before the ray spacing and origins are recomputed, so
                // the controller's rays match the crouch box for this step's move.
                boxcollider.size = crouchboxsize;
                boxcollider.offset = crouchboxoffset;
                controller.CalculateRaySpacing();
                controller.UpdateRaycastOrigins();
                velocity.x = input.x * moveSpeed / 2;

                if (velocity.x > 0)
                {
                    sprite.flipX = false;
                    PlayAnimation(AnimationCROUCH);
                }
                else if (velocity.x < 0)
                {
                    sprite.flipX = true;
                    PlayAnimation(AnimationCROUCH);
                }
            }

            else if (!controller.collisions.cannotStand)
            {
                
                    // Standing is restored only when the controller allows it, with box and rays
                    // updated in the same order as for crouching.
                    crouching = false;
                    boxcollider.size = standingboxsize;
                    boxcollider.offset = standingboxoffset;
                    controller.CalculateRaySpacing();
                    controller.UpdateRaycastOrigins();
                                          
            }

            else if (controller.collisions.cannotStand)
            {
                // With no room to stand she stays crouched at half speed even after the button is
                // released.
                controller.StandUp(standingboxsize, crouchboxsize);
                PlayAnimation(AnimationCROUCHIDLE);
                crouching = true;
                velocity.x = input.x * moveSpeed / 2;
                if (velocity.x > 0)
                {
                    sprite.flipX = false;
                    PlayAnimation(AnimationCROUCH);
                }
                else if (velocity.x < 0)
                {
                    sprite.flipX = true;
                    PlayAnimation(AnimationCROUCH);
                }

            }

            if (crouching==false)
            {
               velocity.x = input.x * moveSpeed;
               if (velocity.x > 0)
               {
                   sprite.flipX = false;
                    PlayAnimation(AnimationRUN);
               }
               else if (velocity.x < 0)
               {
                    sprite.flipX = true;
                    PlayAnimation(AnimationRUN);
               }
            }

            // The axis test stays true while the trigger is held, but the button and key count
            // only on the press. Either way, a jump needs jumpgoaltimer to have passed and contact
            // below from the previous move.
            if(Input.GetButtonDown("JumpMindy") || Input.GetAxisRaw("JumpMindy") > 0.2f || Input.GetKeyDown(keys.jumpMindy))
            {
                jumptimerunner = Time.time;
              

                if (jumptimerunner - jumptime > jumpgoaltimer && controller.collisions.below)
                {

                      PlayAnimation(AnimationJUMP);
                    jumptime = jumptimerunner;
                    velocity.y = maxJumpVelocity;

                }

            }

            if(Input.GetButtonDown("ActionMindy") || Input.GetAxisRaw("ActionMindy") > 0.2f || Input.GetKeyDown(keys.actionMindy))
            {
                audiomanager.PlaySoundEffect(Audio, actionsoundlist[randomer.Next(0, actionsoundlist.Count)], soundeffectvolume,0.5f);
                // A held button keeps the line above firing; the hit comes once per press
                if (activeObject != null && (Input.GetButtonDown("ActionMindy") || Input.GetKeyDown(keys.actionMindy)))
                {
                    activeObject.Damaged("Mindy");
                }
                PlayAnimation(AnimationACTION);
            }

            // The first two checks keep their animation playing while the button is held. The last
            // one reacts only to a fresh press, and then plays nothing for a tag other than empty,
            // null or Lever.
            if (objectToActivate=="WindMill" && (Input.GetButton("InteractMindy") || Input.GetKey(keys.interactMindy)))
            {
                PlayAnimation(AnimationINTERACTIONwindmill);

            }
            else if (objectToActivate == "Rope" && (Input.GetButton("InteractMindy") || Input.GetKey(keys.interactMindy)))
            {
                Debug.Log("here");
                PlayAnimation(AnimationINTERACTIONrope);
            }
            else if (Input.GetButtonDown("InteractMindy") || Input.GetKeyDown(keys.interactMindy))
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
            if (activeObject != null && (Input.GetButtonDown("InteractMindy") || Input.GetKeyDown(keys.interactMindy)
                || objectToActivate == "Windmill" && (Input.GetButton("InteractMindy") || Input.GetKey(keys.interactMindy))))
            {
                activeObject.Using("Mindy");
            }
            // Replaces horizontal control with motion toward negative x at pushbackSpeed times
            // moveSpeed. Zeroing velocity.y first keeps the gravity added below to one step's
            // worth, so she cannot build up a fall.
            if (isPushBack)
            {
                velocity.x = -1 * pushbackSpeed * moveSpeed;
                velocity.y = 0;
            }


            // Gravity is integrated per step: with gravity -25 and a step of 0.02, velocity.y
            // drops by 0.5 each step.
            velocity.y += gravity * Time.deltaTime;
         
            controller.Move(velocity * Time.deltaTime, input);

            // Contact zeroes velocity.y so a fall does not keep growing on the ground and an
            // active isJump ends on the next step.
            if (controller.collisions.above || controller.collisions.below)
            {
                velocity.y = 0;
                
            }
        }

        CollisionDetector(controller.collisions.VerticalCollision, controller.collisions.HorizontalCollision);

        // What the boxes, spooky areas and the basket read through GetCharInfo
        charInfo.isPushBack = isPushBack;
        charInfo.isCrouching = crouching;
        charInfo.interactIsPressed = Input.GetButton("InteractMindy") || Input.GetKey(keys.interactMindy);
        charInfo.actionIsPressed = Input.GetButton("ActionMindy") || Input.GetAxisRaw("ActionMindy") > 0.2f || Input.GetKey(keys.actionMindy);
        charInfo.isPushing = controller.collisions.HorizontalCollision != null && controller.collisions.HorizontalCollision.tag == "Box" && input.x != 0;
    }

    public override void ActiveObject(string tag)
    {
        objectToActivate = tag;
    }

    public string GetObjectToActivate()
    {
        return objectToActivate;
    }
    
    /// <summary>
    /// For Floor, Box, Rock, Stone and Plank, sets jumpIsAllowed to whether the controller has
    /// contact below; for Mushroom, it sets mushroomTouch the same way. Other tags leave both flags
    /// unchanged, and no vertical object clears both. The horizontal check runs second, so a side
    /// object can overwrite what the vertical check set.
    /// </summary>
    private void CollisionDetector(GameObject VerticalCollision, GameObject HorizontalCollision)
    {


        if (VerticalCollision != null)
        {
            if (VerticalCollision.tag == "Floor" || VerticalCollision.tag == "Box" ||
                VerticalCollision.tag == "Rock" || VerticalCollision.tag == "Stone" || VerticalCollision.tag == "Plank")
            {
                if (controller.collisions.below)
                {
                    jumpIsAllowed = true;
                }
                else
                {

                    jumpIsAllowed = false;
                    VerticalCollision = null;
                }
            }

            else if (VerticalCollision.tag == "Mushroom"  )
            {
               
                if (controller.collisions.below )
                {
                    mushroomTouch = true;
                }
                else
                {
                    mushroomTouch = false;
                    VerticalCollision = null;
                }
            }
        }
        else
        {
            mushroomTouch = false;
            jumpIsAllowed = false;
        }


        if (HorizontalCollision != null)
        {
            if (HorizontalCollision.tag == "Floor" || HorizontalCollision.tag == "Box" ||
                HorizontalCollision.tag == "Rock" || HorizontalCollision.tag == "Stone" || HorizontalCollision.tag == "Plank")
            {
                
                if (controller.collisions.below)
                {
                    jumpIsAllowed = true;
                }
                else
                {

                    jumpIsAllowed = false;
                    VerticalCollision = null;
                }
            }
            else if (HorizontalCollision.tag == "Mushroom")
            {
           
                if (controller.collisions.below )
                {
                    mushroomTouch = true;
                }
                else
                {
                    mushroomTouch = false;
                    VerticalCollision = null;
                }
            }
        }

    }
  }
