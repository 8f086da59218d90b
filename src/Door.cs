/*
 * Switches a door between open and closed by playing an animation and, after a delay, shifting its
 * blocking collider and a separate interact hit box 50 units up or down. Using accepts "OPEN" or
 * "CLOSE"; any other string, and damage or destruction, does nothing.
 */
using UnityEngine;

public class Door : Object {

    public float delayToShow;
    public float delayToHide;

    private Animator animator;

    public int animationOPEN;
    public int animationCLOSE;

    private BoxCollider2D doorCollision;

    public GameObject interactHitBox;

    // Use this for initialization
    void Start () {
        animator = GetComponent<Animator>();
        doorCollision = GetComponent<BoxCollider2D>();
    }

    public void PlayAnimation(int animationValue)
    {
        animator.SetInteger("AnimationSwitchValue", animationValue);
    }

    public override void Damaged(string actor)
    {
    }

    public override void Destroyed()
    {
    }

    public override void Using(string actor)
    {
        if (actor == "OPEN")
        {
            // The open animation starts at once, while the lift waits delayToHide, so the collider
            // keeps blocking until the door looks open. The shifts are relative, so OPEN and CLOSE
            // must alternate: two OPENs in a row move both parts 100 units up.
            Invoke("LiftObjects", delayToHide);
            PlayAnimation(animationOPEN);
        }
        else if (actor == "CLOSE")
        {
            Invoke("LowerObjects", delayToShow);
            PlayAnimation(animationCLOSE);
        }
    }
    void LiftObjects()
    {
        //start with collision and teleport this to much higher up than normal
        doorCollision.offset = new Vector2(doorCollision.offset.x, doorCollision.offset.y + 50);
        //do the same as above with the hitboxes.
        interactHitBox.transform.position = new Vector2(interactHitBox.transform.position.x, interactHitBox.transform.position.y + 50);
    }


    void LowerObjects()
    {
        doorCollision.offset = new Vector2(doorCollision.offset.x, doorCollision.offset.y - 50);
        interactHitBox.transform.position = new Vector2(interactHitBox.transform.position.x, interactHitBox.transform.position.y - 50);
    }
}
