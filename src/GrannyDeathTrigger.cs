/*
 * Latches a flag once Mindy damages it, and GrannyBehavior polls it through isHerHitAgain. Nothing
 * here clears the flag.
 */
using UnityEngine;

public class GrannyDeathTrigger : Object
{
    private bool isHit;

    public bool isHerHitAgain()
    {
        return isHit;
    }

    public override void Damaged(string actor)
    {   //if mindy hit the flashlight againg
        if (actor == "Mindy")
        {
            isHit = true;
        }
    }

    public override void Destroyed()
    {

    }

    public override void Using(string actor)
    {

    }
}
