using UnityEngine;
using System.Collections.Generic;

public class MushroomBehavior : MonoBehaviour {

    private Mushroom mushroom;
    public float jumpForce;
    public float doubleJumpForce;
    public Vector2 jumpDirection;

    public List<AudioClip> jumpSound;

    private Animator animator;
    
    private int animationIDLE;
    private int animationBOUNCE = 1;

    // Use this for initialization
    void Start () {
        // Needs a Mushroom component on this object or a parent; without one the trigger checks
        // throw.
        mushroom = GetComponentInParent<Mushroom>();
        animator = GetComponent<Animator>();

        PlayAnimation(animationIDLE);
	}

    private void PlayAnimation(int animationValue)
    {
        animator.SetInteger("AnimationSwitchValue", animationValue);
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //Als het personage Toby met de dop in aanraking komt.
        if (col.name == "Toby")
        {
            //als het andere personage in de buurt is van de dop zal double jump geactiveerd worden.
            if (mushroom.mindyTrigger == true)
            {
                //Gebruik maken van de environmentjump methode.
                //Double Jumpforce doorvoeren.
                col.gameObject.GetComponent<Toby>().EnvironmentJump(doubleJumpForce, jumpDirection);

            }
            else
            {
                col.gameObject.GetComponent<Toby>().EnvironmentJump(jumpForce, jumpDirection);
                //Gebruik maken van de environmentjump methode.
                //JumpForce doorvoeren.
            }
            PlayAnimation(animationBOUNCE);

            // The exclusive upper bound keeps the index within the list; an empty jumpSound list
            // would still throw on indexing.
            int randomInt = Random.Range(0, jumpSound.Count);
			//sound wordt gestart
            GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(),jumpSound [randomInt], 1f, 0.5f);
        }



        //Hetzelfde als de if hierboven echter hangt het af van het andere rolletje. 
        if (col.name == "Mindy")
        {

            if (mushroom.tobyTrigger == true)
            {
                col.gameObject.GetComponent<Mindy>().EnvironmentJump(doubleJumpForce, jumpDirection);

            }
            else
            {
                col.gameObject.GetComponent<Mindy>().EnvironmentJump(jumpForce, jumpDirection);

            }
            PlayAnimation(animationBOUNCE);
            //the object will let a random sound play just to add some spice so it doens't feel that repetitive.
            int randomInt = Random.Range(0, jumpSound.Count);
			//sound wordt gestart
            GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(), jumpSound[randomInt], 1f, 0.5f);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // Returns to idle when either character leaves, even if the other is still on the cap.
        if (col.name == "Toby" || col.name == "Mindy")
        {
            PlayAnimation(animationIDLE);

        }
    }

}
