using UnityEngine;

public class CloudBehavior : MonoBehaviour
{
    public float speed;
    public float DelayBeforeFly;

    private Vector3 direction;
    private int playerCount;

    public float minHeight;
    public float maxHeight;

    // Start is called before the first frame update
    void Start()
    {
        // The cloud stays still until Go runs after DelayBeforeFly.
        direction = Vector2.zero;
        Invoke("Go", DelayBeforeFly);
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Rigidbody2D>().velocity = speed * direction;
        // Once outside minHeight to maxHeight, the cloud destroys itself.
        if (transform.position.y > maxHeight || transform.position.y < minHeight)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // playerCount makes only the first arrival slow it down and only the last departure
            // send it back up.
            if (playerCount <= 0)
            {
                GoDown();
            }
            playerCount += 1;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            playerCount -= 1;
            if (playerCount <= 0)
            {
                GoUp();
            }
        }
    }

    void GoDown() // when mindy and toby stay on it
    { 
        direction = Vector2.down;
        // GoDown and GoUp scale speed by 0.1 and 10, so a pair restores it: 2 becomes 0.2, then 2
        // again.
        speed *= (0.1f); //slow the speed down
    }

    void GoUp() // when mindy and toby are off it 
    { 
        direction = Vector2.up;
        speed *= 10; //speed up the speed
    }

    void Go()
    {
        direction = Vector3.up;
    }

}
