/*
 * A breakable plank. Each hit from Mindy while health is above zero plays the cracked animation,
 * removes one health point and plays the hit sound. The hit that brings health to zero destroys
 * the falling-collision object after timeToDropDownOnDestroy seconds. It also schedules Destroyed,
 * which plays the break animation and sound, then removes the plank one second later. Animation
 * states come from writing the inspector-set integers into the Animator's ActionPlank parameter.
 */
using UnityEngine;

[RequireComponent (typeof(AudioManager))]

public class Plank : Object
{
    public int ANIMATIONIDLE;
    public int ANIMATIONCRACKED;
    public int ANIMATIONBREAK;
    Animator animator;
    public int health;
    public GameObject boxCollisionToDestroyForFalling;
    public float timeToDropDownOnDestroy;

    public AudioSource Audio;
    AudioManager audiomanager;
    public AudioClip boxishitsound;
    public AudioClip boxbreakssound;

    private void Start()
    {
        animator = GetComponent<Animator>();
        audiomanager = GetComponent<AudioManager>();
        PlayAnimation(ANIMATIONIDLE);
    }
    public override void Damaged(string actor)
    {
        // Hits from any other actor, or after the plank broke, are ignored entirely.
        if(actor == "Mindy" && health > 0)
        {
            PlayAnimation(ANIMATIONCRACKED);
            health--;
            audiomanager.PlaySoundEffect(Audio, boxishitsound,1f,.5f);
            if (health <= 0)
            {
                Destroy(boxCollisionToDestroyForFalling, timeToDropDownOnDestroy);
                // Invoke finds the method by its name string, so renaming Destroyed would silently
                // stop the break sequence.
                Invoke("Destroyed", .1f);
            }
        }
    }
    public override void Destroyed()
    {
        
        PlayAnimation(ANIMATIONBREAK);
        audiomanager.PlaySoundEffect(Audio, boxbreakssound, 1f, .5f);
        Destroy(gameObject,1f);
    }
    
    public override void Using(string actor)
    {
        
    }
    public void PlayAnimation(int AnimationToPlay)
    {
        animator.SetInteger("ActionPlank", AnimationToPlay);
    }
    
}
