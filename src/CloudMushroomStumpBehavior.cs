/*
 * Counts Toby's hits down from healthpoint, taking at most one hit per cooldownTime seconds. When
 * the count reaches zero, it moves the cap to capSpawn, turns it, and enables the cap's cloud
 * spawning.
 */
using UnityEngine;

public class CloudMushroomStumpBehavior : Object
{
    public GameObject cap;
    public GameObject capSpawn;

    private bool isCooldown;
    /// <summary>
    /// Once set, Damaged ignores every later hit, so Damaged calls Destroyed at most once.
    /// </summary>
    private bool isDestroy;
    public float cooldownTime;

    public int healthpoint;

    // Start is called before the first frame update
    void Start()
    {
        isCooldown = false;
        isDestroy = false;
    }

    void Cooldown()
    {
        isCooldown = false;
    }

    public override void Damaged(string actor)
    {
        if (actor == "Toby" && isCooldown == false && isDestroy == false)
        {
            healthpoint -= 1;
            isCooldown = true;
            Invoke("Cooldown", cooldownTime);
            // The test is <= rather than ==, so a healthpoint of zero or less still breaks on the
            // first hit. A value of 3 needs three hits, each after the previous cooldown.
            if (healthpoint <= 0)
            {
                Destroyed();
            }
        }
    }

    public override void Destroyed()
    {
        isDestroy = true;
        cap.transform.position = capSpawn.transform.position;
        // Rotate adds 270 degrees about z to the current rotation rather than setting it, so each
        // call turns the cap further.
        cap.transform.Rotate(new Vector3(0, 0, 270));
        cap.GetComponent<CloudMushroomCapBehavior>().EnableToSpawnCloud();
    }

    public override void Using(string actor)
    {

    }

}
