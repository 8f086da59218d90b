/*
 * When Mindy uses the windmill, it plays the active animation and returns to idle after one
 * second. If not on cooldown, it applies pushForce as an impulse to each Airballoon-tagged object
 * it has recorded inside its trigger. Trigger enter adds balloons to the list and trigger exit
 * removes them. ResetCooldown clears the cooldown flag after cooldownTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindMill : Object
{
    public Vector2 pushForce;
    public float cooldownTime;

    private bool onCoolDown;

    private int activationCounter;
    private int activationCounterOld;

    public Animator animator;
    public int animationIDLE;
    public int animationACTIVE;

    /// <summary>
    /// Holds the balloons currently inside the trigger, filled and emptied by the trigger callbacks
    /// below.
    /// </summary>
    private List<GameObject> balloons = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        PlayAnimation(animationIDLE);
    }

    //play animation
    void PlayAnimation(int animationvalue)
    {
        animator.SetInteger("AnimationSwitchValue", animationvalue);
    }
    void Idle()
    {
        PlayAnimation(animationIDLE);
    }

    void ResetCooldown()
    {
        onCoolDown = false;
    }
    public override void Destroyed()
    {

    }

    public override void Damaged(string actor)
    {

    }

    public override void Using(string actor)
    {
        // The animation and the scheduled Idle happen even during cooldown; only the push is
        // gated.
        if (actor == "Mindy")
        {
            //play animation
            PlayAnimation(animationACTIVE);

            //push back the ballons
            if (!onCoolDown)
            {
                onCoolDown = true;
                Invoke("ResetCooldown", cooldownTime);
                foreach (GameObject balloon in balloons)
                {
                    // Each balloon needs a Rigidbody2D, or GetComponent returns null and AddForce
                    // fails.
                    balloon.GetComponent<Rigidbody2D>().AddForce(pushForce, ForceMode2D.Impulse);
                }
            }
            //go back to idle
            Invoke("Idle",1);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //adding balloons in the list
        if (col.gameObject.tag == "Airballoon")
        {
            // A balloon entering again without exiting, such as one with two colliders, is added
            // again and pushed once per entry.
            balloons.Add(col.gameObject);
            Debug.Log(balloons.Count);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        //removing balloons in the list
        if (col.gameObject.tag == "Airballoon")
        {
            // After RemoveAt(i), the next entry shifts into index i while the loop moves on to
            // i+1. An entry right after a removed match is therefore skipped in that pass.
            for (int i = 0; i < balloons.Count; i++)
            {
                if (balloons[i].Equals(col.gameObject) == true)
                {
                    balloons.RemoveAt(i);
                }
            }
        }
    }
}
