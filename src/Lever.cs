using UnityEngine;

[RequireComponent(typeof(AudioManager))]
public class Lever : Object
{

    public GameObject targetOfLever;
    public GameObject spawntargetOfLever;

    public AudioClip targetOriginalSound;
    public AudioClip LeverUseSound;
    public AudioClip targetAlternativeSound;

    public AudioSource Audio;
    private AudioManager audiomanager;

    public bool pressState = false;

    private Rigidbody2D targetRigidBody;
    public int UnMovableMass;
    public int MovableMass;
    private Vector2 spawnPosition;
    private bool onCoolDown = false;

    public float coolDown;
    public float animationDelay;

    public int animationIDLE;
    public int animationACTIVATE;

    public Animator animator;
    // Use this for initialization
    void Start()
    {
        spawnPosition = targetOfLever.transform.position;
        audiomanager = GetComponent<AudioManager>();

        PlayAnimation(animationIDLE);
    }

    private void PlayAnimation(int animationvalue)
    {
        animator.SetInteger("AnimationSwitchValue", animationvalue);
    }

    private void PlayAnimationWithDelay()
    {
        animator.SetInteger("AnimationSwitchValue", animationACTIVATE);
    }

    private void Idle()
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
        // Animation and sound play on every use, even when the cooldown blocks the door toggle.
        Invoke("PlayAnimationWithDelay", animationDelay);
        audiomanager.PlaySoundEffect(Audio, LeverUseSound, 1f, 0.5f);

        //test if the button its target will only drop if it has the tag rock target remains active forever.
        if (targetOfLever.tag == "Door")
        {
            //test is the target is the door
            if (pressState == false && onCoolDown == false)
            {
                // The cooldown stops repeated uses from toggling the door again while its previous
                // delayed lift or lower is still pending.
                onCoolDown = true;
                audiomanager.PlaySoundEffect(Audio, targetOriginalSound, 1f, 0.5f);
                targetOfLever.GetComponent<Door>().Using("OPEN");
                pressState = true;
                Invoke("ResetCooldown", coolDown);
            }
            else if (pressState == true && onCoolDown == false)
            {
                onCoolDown = true;
                audiomanager.PlaySoundEffect(Audio, targetAlternativeSound, 1f, 0.5f);
                targetOfLever.GetComponent<Door>().Using("CLOSE");
                pressState = false;
                Invoke("ResetCooldown", coolDown);
            }
        }
        else if (targetOfLever.tag == "Windmill")
        {
            //call the function that is needed for the clock to work
            //do a call back to the script
            targetOfLever.GetComponent<Object>().Using("Lever");
        }
        else if (targetOfLever.tag == "Rock")
        {
            //test if the button is pressed and will perform its functionality and disable itself.
            if (pressState == false)
            {
                // A rock drops only on the first use; pressState stays true afterward.
                targetOfLever.AddComponent<Rigidbody2D>();
                targetRigidBody = targetOfLever.GetComponent<Rigidbody2D>();
                targetRigidBody.mass = UnMovableMass;
                targetRigidBody.constraints = RigidbodyConstraints2D.FreezePositionX;
                targetRigidBody.freezeRotation = true;

                pressState = true;
            }
        }
        else if (targetOfLever.tag == "Box")
        {
            //test if the button is pressed will only spawn a box if its tagname is box. Can be performed over and over again.
            Instantiate(spawntargetOfLever, new Vector2(spawnPosition.x, spawnPosition.y + 5), Quaternion.identity);
        }
        // Returns the lever to idle 0.7 seconds after every use.
        Invoke("Idle", 0.7f);
    }
}
