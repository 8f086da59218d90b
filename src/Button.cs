using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class Button : MonoBehaviour
{

    public GameObject targetOfButton;
    public GameObject spawnTargetOfButton;

    public bool pressState = false;

    private Rigidbody2D targetRigidBody;
    public int UnMovableMass;
    public int MovableMass;
    public Vector2 position;

    public GameObject toby;
    public GameObject mindy;

    public bool collisionMindyIsTrue;
    public bool collisionTobyIsTrue;
    // Use this for initialization
    void Start()
    {
        // The spawn point is stored once, so boxes keep appearing at the start position even after
        // the target moves.
        position = targetOfButton.transform.position;
    }

    void Update()
    {
        // GetButtonDown holds for one frame, so it is polled every frame, not in FixedUpdate.
        if ((collisionMindyIsTrue == true && Input.GetButtonDown("InteractMindy")) || (collisionTobyIsTrue == true && Input.GetButtonDown("InteractToby")) )
        {
            //test if the button its target will only drop if it has the tag rock target remains active forever.
            if (targetOfButton.tag == "Rock")
            {
                if (pressState == false)
                {
                    // Adding a Rigidbody2D is what lets the rock fall; pressState makes this
                    // happen once, so the component is not added twice.
                    targetOfButton.AddComponent<Rigidbody2D>();
                    targetRigidBody = targetOfButton.GetComponent<Rigidbody2D>();
                    targetRigidBody.mass = UnMovableMass;
                    targetRigidBody.constraints = RigidbodyConstraints2D.FreezePositionX;
                    targetRigidBody.freezeRotation = true;

                    pressState = true;
                }
            }
            else if (targetOfButton.tag == "Box")
            {
                //test if the button is pressed will only spawn a box if its tagname is box. Can be performed over and over again.
                Instantiate(spawnTargetOfButton, new Vector2(position.x, position.y + 5), Quaternion.identity);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        //variable that is telling that mindy can press a button
        if(col.name == "Mindy")
        {
            collisionMindyIsTrue = true;
        }

        //variable that is telling that toby can press a button
        if (col.name == "Toby")
        {
            collisionTobyIsTrue = true;
        }

    }


    void OnTriggerExit2D(Collider2D col)
    {
        //variable that is telling that mindy can't press a button anymore
        if (col.name == "Mindy")
        {
            collisionMindyIsTrue = false;
        }

        //variable that is telling that toby can't press a button anymore
        if (col.name == "Toby")
        {
            collisionTobyIsTrue = false;
        }

    }
}
