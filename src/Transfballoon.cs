/*
 * Moves the basket once Balloon.balloonLimitMet holds. It first eases it toward floatPosition.
 * Holding interact with Mindy inside pulls the rope and makes it cutable. Pressing action with
 * Toby inside during that window destroys ropeToDestroy, parents both characters to the basket,
 * and redirects it to flyPosition. Scene 2 loads once the basket's x reaches flyPositionX.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Transfballoon : MonoBehaviour
{
    private GameObject toby;
    private GameObject mindy;
    public Vector2 floatPower;
    public BoxCollider2D ballWall;
    public float ballWallOffsetX;
    public float ballWallOffsetY;
    public float BoundarieX;
    public float BoundarieY;
    public float basketFlightSpeed;
    public Vector3 ropePullPosition;
    public GameObject rope;
    public GameObject ropeToDestroy;
    public GameObject floatPosition;
    public GameObject flyPosition;
    public float flyPositionX;
    public GameObject ropeUnpulledPosition;
    public GameObject ropePulledPosition;
    public BoxCollider2D entranceBoxCollider;
    public bool cutable;
    public bool isFlyiable;
    public bool isFlying;
    public bool tobyInside = false;
    public bool mindyInside = false;
    [SerializeField] public Vector3[] position = new Vector3[2];

    private float startTime;
    private float journeyLenth;

    private Vector3 destination;

    // Start is called before the first frame update
    void Start()
    {
        isFlyiable = false;
        isFlying = false;
        // The x is cached once at Start and compared every frame in Update.
        flyPositionX = flyPosition.transform.position.x;
        destination = transform.position;
        toby = GameObject.Find("Toby");
        mindy = GameObject.Find("Mindy");
    }

    // Update is called once per frame
    void Update()
    {
        if (Balloon.balloonLimitMet)
        {
            // Runs once, on the first frame the limit is met, because isFlyiable then stays true.
            if (!isFlyiable)
            {
                Debug.Log("ready to fly");
                startTime = Time.time;
                journeyLenth = Vector3.Distance(transform.position, floatPosition.transform.position);
                destination = floatPosition.transform.position;
                isFlyiable = true;
            }

            //cut rope
            if (mindyInside == true && mindy.GetComponent<Mindy>().GetCharInfo().interactIsPressed == true)
            {
                cutable = true;
                // A Lerp factor of 0.5 halves the remaining gap to the pulled position each frame
                // while interact is held.
                rope.transform.position = Vector3.Lerp(rope.transform.position, ropePulledPosition.transform.position, 0.5f);
            }
            else if (cutable == true && rope)
            {
                // The `rope` test uses Unity's null check, so easing stops if the rope object has
                // been destroyed.
                rope.transform.position = Vector3.Lerp(rope.transform.position, ropeUnpulledPosition.transform.position, 0.5f);
                // Vector3 == compares approximately, so the halving gap eventually counts as equal
                // and cutable clears.
                if (rope.transform.position == ropeUnpulledPosition.transform.position)
                {
                    cutable = false;
                }
            }
            // cutable stays true while the rope eases back, so Toby's press counts even just after
            // Mindy lets go.
            if (tobyInside == true && cutable == true && toby.GetComponent<Toby>().GetCharInfo().actionIsPressed)
            {
                //start fly
                Destroy(ropeToDestroy);
                // Parenting makes both characters ride along as the basket moves.
                mindy.transform.SetParent(transform);
                toby.transform.SetParent(transform);
                entranceBoxCollider.enabled = true;

                // Resets the Lerp fraction so the flight toward flyPosition starts from zero.
                startTime = 0;
                journeyLenth = Vector3.Distance(transform.position, flyPosition.transform.position);
                isFlying = true;
            }

            // isFlying acts as a one-frame signal: it retargets the basket and clears cutable, so
            // the rope branches stop running.
            if (isFlying == true)
            {
                cutable = false;
                Debug.Log("ishappeninghere");
                destination = flyPosition.transform.position;
                isFlying = false;
            }

            Vector3 from = transform.position;

            // startTime is the Lerp fraction and grows by 0.2 × deltaTime × basketFlightSpeed each
            // frame. Because `from` is the current position, the movement eases toward the
            // destination. For example, a speed of 5 at 60 fps adds about 0.0167 per frame. Once
            // the fraction reaches 1, Lerp clamps and the basket sits on the destination.
            startTime += 0.2f * Time.deltaTime * basketFlightSpeed;
            transform.position = Vector3.Lerp(from, destination, startTime);
            if (transform.position.x >= flyPositionX)
            {
          
                SceneManager.LoadScene(2);

            }
        }
    }

    /// <summary>
    /// Presence is matched by object name, not tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.name == "Toby")
        {
            tobyInside = true;
        }
        if (col.name == "Mindy")
        {
            mindyInside = true;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.name == "Toby")
        {
            tobyInside = false;
        }
        if (col.name == "Mindy")
        {
            mindyInside = false;
        }
    }

}
