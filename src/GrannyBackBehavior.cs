using UnityEngine;

/// <summary>
/// Her back. A hit from any actor sets the flag that GrannyBehavior reads to knock her down, and
/// Recover clears it.
/// </summary>
public class GrannyBackBehavior : Object
{
    private bool isHit;

    // Start is called before the first frame update
    void Start()
    {
        isHit = false;
    }

    public bool isHerHit()
    {
        return isHit;
    }

    public void Recover()
    {
        isHit = false;
    }

    public override void Damaged(string actor)
    {   //getting hit on his back
        isHit = true;
    }

    public override void Destroyed()
    { }

    public override void Using(string actor)
    { }
}
