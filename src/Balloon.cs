using UnityEngine;

/// <summary>
/// A balloon for the basket. Each balloon that reaches the basket counts once; once
/// balloonsNeeded have come, balloonLimitMet lets Transfballoon fly.
/// </summary>
public class Balloon : MonoBehaviour
{
    public static bool balloonLimitMet;
    private static int balloonCount;

    // How many balloons the basket needs, set on every balloon
    public int balloonsNeeded;

    private bool counted;

    void Start()
    {
        // The statics outlive a scene, so each level starts over
        balloonCount = 0;
        balloonLimitMet = false;
        counted = false;
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // The basket is the object that has Transfballoon
        if (!counted && col.GetComponent<Transfballoon>() != null)
        {
            counted = true;
            balloonCount++;
            if (balloonCount >= balloonsNeeded)
            {
                balloonLimitMet = true;
            }
        }
    }
}
