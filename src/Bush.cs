using UnityEngine;

[RequireComponent(typeof(AudioManager))]
public class Bush : Object {

    //the amount of hits of the bullets toby can take
    public int health;

    //the sounds of the bush
    public AudioSource Audio;
    public AudioClip grassIsHitSound;
    public AudioClip grassCutDownSound;
    private AudioManager audiomanager;

    public Animator BushAnimator;
    private int idle;
    private int hitAnimation = 1;
    private int broken = 2;
    // Use this for initialization
    void Start () {
        audiomanager = GetComponent<AudioManager>();
	}

    public override void Damaged(string actor)
    {
        if(actor == "Toby")
        {
            health = health -1;
            BushAnimator.SetInteger("ActionBellow", hitAnimation);
            audiomanager.PlaySoundEffect(Audio, grassIsHitSound, 1f, 0.5f);
            // Sets the animator back to idle after 0.6 seconds so the hit animation can play.
            Invoke("Idling", 0.6f);
            print(health);
            if(health<=0)
            {
                Destroyed();
            }
        }
    }
    public override void Destroyed()
    {
        // The pending return to idle would hide the cut-down animation
        CancelInvoke("Idling");
        BushAnimator.SetInteger("ActionBellow", broken);
        audiomanager.PlaySoundEffect(Audio, grassCutDownSound, 1f, 0.5f);

        // The 0.7 second delay gives the cut-down animation and sound time to play before removal.
        Destroy(gameObject,0.7f);
    }

    public override void Using(string actor)
    {
        
    }
    public void Idling()
    {
        BushAnimator.SetInteger("ActionBellow", idle);
    }
}
