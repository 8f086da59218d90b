/*
 * Drives a lift with two rotating ramps and a rope. Lever use schedules the left ramp to close,
 * Mindy's use then lowers the floor, and Update raises it back to its start height and schedules
 * the left ramp to reopen. Ramp motion spans frames through the closingRampLeft and
 * openingRampLeft flags, which Invoke sets after delays in seconds.
 */
using UnityEngine;

public class LiftBehavior : Object
{
    public GameObject floor;
    public GameObject rampRight;
    public GameObject rampLeft;
    public GameObject downPosition;
    public float liftSpeed;
    public float delayToStartClosingRampLeft;
    public float delayWhenUpToOpenLeft;
    public float delayToOpenLeftAfterClosed;

    Mindy mindy;
    bool isRampLeftOpen = true;
    bool isRampRightOpen;
    bool closingRampLeft;
    bool openingRampLeft;
    Vector3 startPosition;

    public GameObject rope;
    public GameObject ropeStartPosition;
    public GameObject ropesPositionOnLift;


    public override void Damaged(string actor)
    {
    }

    public override void Destroyed()
    {
    }

    public override void Using(string actor)
    {
        
        // Each call moves the floor only one frame's step, so the lift descends only while Mindy
        // keeps using it, and only once the left ramp has fully closed.
        if (transform.position.y >= downPosition.transform.position.y && actor == "Mindy" && !isRampLeftOpen)
        {
            GoDown();
        }
        
        if (actor == "Lever")
        {
            // Closing starts only from an open ramp that is not already moving.
            if(isRampLeftOpen && !closingRampLeft && !openingRampLeft)
                Invoke("StartClosingRampLeft", delayToStartClosingRampLeft);
        }
    }

    void RopeGrowsWhileGoingDown()
    {

        // Centers the rope midway between its anchors and scales its height to their distance:
        // anchors at y 10 and y 4 on one x give center y 7 and scale 6.
        rope.transform.position = new Vector2(rope.transform.position.x, (ropeStartPosition.transform.position.y + ropesPositionOnLift.transform.position.y) / 2);

        rope.transform.localScale = new Vector2(rope.transform.localScale.x, Vector2.Distance(new Vector2(ropeStartPosition.transform.position.x, ropeStartPosition.transform.position.y), new Vector2(ropesPositionOnLift.transform.position.x, ropesPositionOnLift.transform.position.y)));
    }
    void RopeShortensWhileGoingUp()
    {
        rope.transform.position = new Vector2(rope.transform.position.x, (ropeStartPosition.transform.position.y + ropesPositionOnLift.transform.position.y) / 2);

        rope.transform.localScale = new Vector2(rope.transform.localScale.x, Vector2.Distance(new Vector2(ropeStartPosition.transform.position.x, ropeStartPosition.transform.position.y), new Vector2(ropesPositionOnLift.transform.position.x, ropesPositionOnLift.transform.position.y)));
    }

    // Start is called before the first frame update
    void Start()
    {
        mindy = GameObject.Find("Mindy").GetComponent<Mindy>();
        // Only y is kept: it is the rest height the floor returns to.
        startPosition.y = floor.transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {

        if (transform.position.y >= downPosition.transform.position.y)
        {
                if (mindy.GetObjectToActivate() != "Windmill")
                {
                    if (floor.transform.position.y <= startPosition.y)
                    {
                        // Up moves at half liftSpeed, so with liftSpeed 4 the floor sinks 4 units
                        // a second and rises 2.
                        GoUp();
                        if (floor.transform.position.y >= startPosition.y)
                        {
                            Invoke("StartOpeningRampLeft", delayWhenUpToOpenLeft);
                        }
                    }
            }
        }
        else if (isRampRightOpen == false)
        {

            OpenRampRight();
            OpenRampLeft();
        }

        if (closingRampLeft)
        {
            CloseRampLeft();
        }
        else if (openingRampLeft)
        {
            OpenRampLeft();
        }
        
    }

    void GoDown()
    {
        floor.transform.Translate(Vector3.down * Time.deltaTime * liftSpeed);
        openingRampLeft = false;

        // Going down cancels a pending reopen so the left ramp stays shut while the floor moves.
        CancelInvoke("StartOpeningRampLeft");

        RopeGrowsWhileGoingDown();
    }

    void GoUp()
    {
        floor.transform.Translate(Vector3.up * Time.deltaTime * liftSpeed / 2);
        RopeShortensWhileGoingUp();
    }

    void OpenRampRight()
    {

        rampRight.transform.Rotate(Vector3.forward * Time.deltaTime * -90);

        // eulerAngles.z lies in 0 to 360, so from 0 the first negative step wraps near 359 and
        // this test ends after a quarter turn.
        if(rampRight.transform.eulerAngles.z <= 270)
        {
            isRampRightOpen = true;
        }
    }

    void CloseRampLeft()
    {
        print("closing ramp left");
        isRampLeftOpen = true;


        rampLeft.transform.Rotate(Vector3.forward * Time.deltaTime * -90);

        // At 90 degrees a second, turning from 95 down to 3 takes about one second; the ramp then
        // schedules its own reopening.
        if (rampLeft.transform.eulerAngles.z <= 3)
        {
            isRampLeftOpen = false;
            closingRampLeft = false;

            Invoke("StartOpeningRampLeft", delayToOpenLeftAfterClosed);
        }
    }

    void OpenRampLeft()
    {
        print("opening ramp left");
        isRampLeftOpen = true;

        rampLeft.transform.Rotate(Vector3.forward * Time.deltaTime * 90);

        if(rampLeft.transform.eulerAngles.z >= 95)
        {
            openingRampLeft = false;
        }
    }

    void StartOpeningRampLeft()
    {
        openingRampLeft = true;
    }

    void StartClosingRampLeft()
    {
        closingRampLeft = true;
    }
}
