/*
 * Tracks whether Mindy and Toby are inside its trigger and pushes them back while isSpooky is on.
 * ToggleSpooky flips that mode. OnTriggerStay2D sets the presence flags, and OnTriggerExit2D
 * clears them and releases the character. While the area is off, anyone still inside is released
 * every frame.
 */
using UnityEngine;

public class SpookyAreaBehavior : MonoBehaviour
{
    public float timebeforePushback;
    public float pushbackSpeed;
    public bool isSpooky;
    private Toby toby;
    private Mindy mindy;

    private bool isToby;
    public bool isMindy;

    // Start is called before the first frame update
    void Start()
    {
        isToby = false;
        isMindy = false;

        // Needs objects named exactly Mindy and Toby at Start, because Find returns null if none
        // matches.
        mindy = GameObject.Find("Mindy").GetComponent<Mindy>();
        toby = GameObject.Find("Toby").GetComponent<Toby>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isSpooky == true)
        { //when spooky area enabled

            if (isMindy == true)
            { //mindy inside
                // Mindy is pushed only when she is not already pushed back, so PushBack is not
                // restarted every frame.
                if (mindy.GetCharInfo().isPushBack == false)
                {
                    print("pushback");
                    mindy.PushBack(timebeforePushback, pushbackSpeed);
                }
            }
            else
            { //mindy leaving
                if (mindy.GetCharInfo().isPushBack == true)
                {
                }
            }

            if (isToby == true)
            { //toby inside
                // Toby escapes by crouching. While he is not crouching, PushBack is called every
                // frame without an isPushBack check.
                if (toby.GetCharInfo().isCrouching == false)
                {
                    toby.PushBack(timebeforePushback, pushbackSpeed);
                }
            }
            else
            { //toby leaving 
                // Toby is outside but still marked pushed back, so he is released here.
                if (toby.GetCharInfo().isPushBack == true)
                {
                    toby.UnPushBack();
                }
            }
        }
        else
        { //when spooky area disabled
            if (isMindy == true)
            {
                mindy.UnPushBack();
            }
            if (isToby == true)
            {
                toby.UnPushBack();
            }
        }
    }

    /// <summary>
    /// Using Stay rather than Enter re-sets the flags on every physics step of overlap.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        //updating mindy inside
        if (col.gameObject.name == "Mindy")
        {
            isMindy = true;
        }
        //updating toby inside
        if (col.gameObject.name == "Toby")
        {
            isToby = true;
        }
    }

    /// <summary>
    /// Leaving releases the character at once, whatever isSpooky is.
    /// </summary>
    void OnTriggerExit2D(Collider2D col)
    {
        //setting back mindy
        if (col.gameObject.name == "Mindy")
        {
            mindy.UnPushBack();
            isMindy = false;
        }
        //setting back toby
        if (col.gameObject.name == "Toby")
        {
            toby.UnPushBack();
            isToby = false;
        }
    }

    public void ToggleSpooky()
    {
        isSpooky = !isSpooky;
    }
}
