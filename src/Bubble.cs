/*
 * Runs a floating bubble that grows to a random size, then rises and swings left and right, and
 * can take in Mindy or Toby as a rider by parenting itself to them. The trigger callbacks only set
 * flags and cache the character objects. FixedUpdate reads those flags on each physics step to
 * pop, grow, drift or capture. Every pop sets the animator's "ActionBubble" to broken and removes
 * the object half a second later, which gives the animation time to play.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioManager))]
public class Bubble : Object {

    public float bubbleFloatSpeed;
    public float bubbleHorizontalSpeed;
    private Vector2 bubbleposition;
    public AudioSource Audio;
    private AudioManager audiomanager;

    public AudioClip bubblepopsound1;
    public AudioClip bubblepopsound2;
    public AudioClip bubblepopsound3;
    public AudioClip bubblepopsound4;

    public AudioClip bubbleSuction1;
    public AudioClip bubbleSuction2;
    public AudioClip bubbleSuction3;

    List<AudioClip> bubblepopsoundlist;
    List<AudioClip> bubbleSuctionSoundlist;

    public AudioClip bubbleDestroy;

    //toby Item things
    public Animator BubbleAnimator;
    private int idle;
    private int broken = 1;

    public float bubbleFullSizeRadius;
    public float radiusGrowth;
    public float bubbleBreakingHeight;

    private GameObject mindy;
    private GameObject toby;

    private int BUBBLEGROWTHSIZEPERCENTAGE = 3;
    private int sizeRoll;
    private float targetSize;

    private float horizontaltimerunner;
    private float horizontaltime;
    public float horizontalgoaltimer;

    public bool TriggerMindyIsTrue;
    public bool TriggerTobyIsTrue;

    public bool mindyIsInside;

    public bool tobyIsInside;

    public bool triggerSpikeHit;

    public bool bubblebreaker;
    // Use this for initialization
    void Start () {
        //set right data
        mindy = GameObject.Find("Mindy");
        toby = GameObject.Find("Toby");
        audiomanager = GetComponent<AudioManager>();

        //start bubble position
        bubbleposition = transform.position;
        bubblepopsoundlist = new List<AudioClip>();
        bubblepopsoundlist.Add(bubblepopsound1);
        bubblepopsoundlist.Add(bubblepopsound2);
        bubblepopsoundlist.Add(bubblepopsound3);
        bubblepopsoundlist.Add(bubblepopsound4);

        bubbleSuctionSoundlist = new List<AudioClip>();
        bubbleSuctionSoundlist.Add(bubbleSuction1);
        bubbleSuctionSoundlist.Add(bubbleSuction2);
        bubbleSuctionSoundlist.Add(bubbleSuction3);

        // Random.Range with ints excludes the upper bound, so sizeRoll is 0, 1 or 2, and two rolls
        // in three give a large bubble.
        sizeRoll = Random.Range(0,BUBBLEGROWTHSIZEPERCENTAGE);

        // A large bubble gets a targetSize of 0.6 to 1 and a small one 0 to 0.59. Small bubbles
        // stop growing below the 0.6 that capture needs, so they can't take a rider unless
        // radiusGrowth starts at 0.6 or more.
        if(sizeRoll > 0){
            targetSize = Random.Range(0.6f, 1f);
        }else{
            targetSize = Random.Range(0f, 0.59f);
        }

    }

    /// <summary>
    /// Only a hit from Toby pops the bubble; any other actor string is ignored.
    /// </summary>
    public override void Damaged(string actor)
    {
        if (actor == "Toby")
        {
            BubbleAnimator.SetInteger("ActionBubble", broken);
            audiomanager.PlaySoundEffect(Audio, bubbleDestroy, AudioManager.soundVolume, 0.5f);

            Destroyed();

        }
    }
    public override void Destroyed()
    {
        // The half-second delay lets the broken animation play before the object goes.
        Destroy(gameObject, 0.5f);
    }

    public override void Using(string actor)
    {

    }

    void FixedUpdate()
    {

        // A spike pops the bubble even with a rider inside, unlike the breaker below.
        if(triggerSpikeHit)
        {
            BubbleAnimator.SetInteger("ActionBubble", broken);
            audiomanager.PlaySoundEffect(Audio, bubblepopsoundlist[Random.Range(0,bubblepopsoundlist.Count)], 1f, 0.5f);

            Destroyed();
            // Pops once, though the spike stays inside until the bubble is gone
            triggerSpikeHit = false;
        }

        if(bubblebreaker)
        {
            // A breaker only pops an empty bubble; with a rider inside, the bubble survives and
            // the bubblebreaker flag stays set.
            if (!mindyIsInside && !tobyIsInside)
            {
                BubbleAnimator.SetInteger("ActionBubble", broken);
                audiomanager.PlaySoundEffect(Audio, bubblepopsoundlist[Random.Range(0,bubblepopsoundlist.Count)], 1f, 0.5f);

                Destroyed();
                bubblebreaker = false;
            }
        }

        
        //if bubble has no parent it will continue its behavior
        if (this.transform.parent == null){
            //if it true is will not evaluate after value has been setted above or below the set value on the bottom
            if(radiusGrowth < targetSize)
            {
                //if it true then setup radius growth and setup new scale
                radiusGrowth += 0.01f;
                // The scale goes up by 0.01 each physics step until it reaches targetSize, so
                // 0.8 takes about 80 steps.
                transform.localScale = new Vector3(radiusGrowth, radiusGrowth, 0);
            }
            else
            {
                // This branch runs only after growth is done and while the bubble has no parent.
                // Each physics step adds a fixed amount to the position cached in Start, and
                // assigning that Vector2 sets z to 0.
                bubbleposition.y += bubbleFloatSpeed;
                bubbleposition.x += bubbleHorizontalSpeed;
                transform.position = bubbleposition;

                // horizontaltime starts at 0, so the first reversal comes as soon as the time
                // since startup passes the interval.
                horizontaltimerunner =  Time.time;

                // The drift reverses every horizontalgoaltimer × targetSize seconds, so larger
                // bubbles swing wider.
                if(horizontaltimerunner - horizontaltime > horizontalgoaltimer * targetSize)
                {
                    bubbleHorizontalSpeed = bubbleHorizontalSpeed * -1;
                    horizontaltime = horizontaltimerunner;

                }


                // Past bubbleBreakingHeight the bubble pops without a sound, unlike the spike and
                // breaker pops.
                if (bubbleposition.y > bubbleBreakingHeight)
                {
                    BubbleAnimator.SetInteger("ActionBubble", broken);
                    Destroy(gameObject, 0.5f);
                    
                }
            }
        }

        
        // Capture needs radiusGrowth of at least 0.6. Mindy is tried first, so when both
        // characters are in the trigger she gets the bubble. The childCount check stops a
        // character that already has any child object from taking a bubble.
        if(radiusGrowth >= 0.6f)
        {
            //can mindy do the action
            if (TriggerMindyIsTrue == true && mindyIsInside == false && tobyIsInside == false && mindy.transform.childCount <= 0)
            {
                audiomanager.PlaySoundEffect(Audio, bubbleSuctionSoundlist[Random.Range(0, bubbleSuctionSoundlist.Count)], 1f, 0.5f);
                
                mindyIsInside = true;
                // Parenting makes the no-parent check above fail, which stops growth, float and
                // drift while the bubble moves with its rider.
                this.transform.parent = mindy.transform;
                this.transform.position = mindy.transform.position;
                this.gameObject.AddComponent<CircleCollider2D>();

                

                
            }
            //can the toby do this action
            else if (TriggerTobyIsTrue == true && mindyIsInside == false && tobyIsInside == false && toby.transform.childCount <= 0)
            {
                audiomanager.PlaySoundEffect(Audio, bubbleSuctionSoundlist[Random.Range(0, bubbleSuctionSoundlist.Count)], 1f, 0.5f);
                
                tobyIsInside = true;
                this.transform.parent = toby.transform;
                this.transform.position = toby.transform.position;
                this.gameObject.AddComponent<CircleCollider2D>();

                
            }
        }
    }


    /// <summary>
    /// Storing col.gameObject replaces the objects found by name in Start with the ones that
    /// entered the trigger.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        //Can the mindy receive the setting
        if (col.name == "Mindy")
        {
            mindy = col.gameObject;
            TriggerMindyIsTrue = true;
        }
        
        //Can the toby receive the setting
        if (col.name == "Toby")
        {
            toby = col.gameObject;
            TriggerTobyIsTrue = true;
        }
        if (col.gameObject.tag == "Spike")
        {
            triggerSpikeHit = true;
        }
        if (col.gameObject.tag == "BubbleBreaker")
        {
            bubblebreaker = true;
        }
    }

    /// <summary>
    /// Leaving clears only the trigger flags; mindyIsInside and tobyIsInside are not reset here.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        //can the mindy exit this. 
        if (col.name == "Mindy")
        {
            TriggerMindyIsTrue = false;
        }
        //can the toby exit this.
        if (col.name == "Toby")
        {
            TriggerTobyIsTrue = false;
        }
        if (col.gameObject.tag == "Spike")
        {
            triggerSpikeHit = false;
        }
        if (col.gameObject.tag == "BubbleBreaker")
        {
            bubblebreaker = false;
        }
    }
}
