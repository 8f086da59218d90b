using UnityEngine;

/// <summary>
/// A trigger probe on one side of a pushable box; it reports players and blocking objects in its
/// area to the box.
/// </summary>
public class MovableObjectCollisionBehavior : MonoBehaviour {

	//holds all important booleans
    //data members
    public bool isPlayer;
    public bool isPushing;
    public bool isToby;
    public bool isMindy;
    /// <summary>
    /// Counts players inside the trigger, so isPlayer is cleared only when the last one leaves.
    /// </summary>
    public int playerCount;
    public bool isSomeThingInfront;
    public int someThingCount;
    private Toby toby;
    private Mindy mindy;
    private bool isTobyCanPush;

    // Use this for initialization
    void Start()
    {
        //set beginning data
        playerCount = 0;
        someThingCount = 0;
        // Read once at Start, so a change to the parent's isTobyCanPush at runtime is not seen
        // here.
        isTobyCanPush = GetComponentInParent<MovableObjectBehavior>().isTobyCanPush;
    }

    // Update is called once per frame
    void Update()
    {
        //check if player can push check
        if (isToby && isTobyCanPush == true)
        {
            // toby is set only in OnTriggerEnter2D; OnTriggerStay2D can set isToby without it
            // being set.
            if (toby.GetCharInfo().isPushing && Mathf.Abs(toby.velocity.x) > 0.0f)
            {
                if (IsplayerFaceTheBox(toby.transform.position.x, toby.gameObject.GetComponent<Toby>().GetFaceDirection()))
                {
                    isPushing = true;
                }
                else
                {
                    isPushing = false;
                }
            }
            else
            {
                isPushing = false;
            }
        }
        
        // Mindy is checked after Toby and leaves a push of Toby's in place.
        if(isMindy && !(isToby && isTobyCanPush && isPushing)){
            if (mindy.GetCharInfo().isPushing && Mathf.Abs(mindy.velocity.x) > 0.0f)
            {
                if (IsplayerFaceTheBox(mindy.transform.position.x, mindy.gameObject.GetComponent<Mindy>().GetFaceDirection()))
                {
                    isPushing = true;
                }
                else
                {
                    isPushing = false;
                }
            }
            else
            {
                isPushing = false;
            }

        }

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //check if an non charecter is into the collision if there is then can set boolean to true
        if (col.tag == "boxCollision")
        {
            isSomeThingInfront = true;
            // A counter rather than a flag, so overlapping blockers keep isSomeThingInfront true
            // until the last one leaves.
            someThingCount++;
        }
        else if (col.tag == "Player")
        {
            isPlayer = true;
            if (col.gameObject.name == "Mindy")
            {
                isMindy = true;
                mindy = col.GetComponent<Mindy>();
                playerCount++;
            }
            else if (col.gameObject.name == "Toby")
            {
                isToby = true;
                toby = col.GetComponent<Toby>();
                playerCount++;
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        //set boolean false when a player left the collision
        if (col.tag == "Player")
        {
            // The counter drops for any object tagged "Player", even one with a name other than
            // Mindy or Toby, which entry never counted.
            playerCount--;
            if(playerCount <= 0){
                isPushing = false;
                isPlayer = false;
            }
            
            
            if(col.gameObject.name == "Mindy"){
                isMindy = false;
                col.gameObject.GetComponent<Mindy>().setPushing(false);
            }
            else if(col.gameObject.name == "Toby"){
                isToby = false;
                if (isTobyCanPush)
                {
                    isPushing = false;
                }
                col.gameObject.GetComponent<Toby>().setPushing(false);
            }




        }

        if (col.tag == "boxCollision")
        {
            someThingCount--;
            if(someThingCount <= 0)
            {
                isSomeThingInfront = false;
            }
        }
    }


    public bool IsplayerFaceTheBox(float playerPosition , int playerFace)
    {
        float differenceBetweenPlayerAndBox = transform.position.x - playerPosition;
        // Sign of the gap from player to probe, -1 or +1; it is NaN when the positions are equal,
        // so the comparison fails.
        float playerFacing = differenceBetweenPlayerAndBox / Mathf.Abs(differenceBetweenPlayerAndBox);

        //check if the player face is the same direction as the box and the player is facing the box
        if (playerFacing == playerFace)
        {
            return true;
        }
        return false;
    
    }

    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.name == "Mindy")
        {
            isMindy = true;
        }
        // Toby counts only on boxes he may push, so on other boxes he never sets isPushing.
        if(col.gameObject.name == "Toby" && isTobyCanPush)
        {
            isToby = true;
        }
    }
}
