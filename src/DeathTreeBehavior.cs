using UnityEngine;

public class DeathTreeBehavior : Object
{
    public GameObject Stair;
    public AnimationClip fallentree;
    public GameObject tree;
    public AudioClip treeFallSound;

    bool isUsed;

    // Start is called before the first frame update
    void Start()
    {
        isUsed = false;
    }

    /* Enable stairs, play tree fall animation and sound */
    public void ActiveStairs()
    {
        Stair.SetActive(true);
        isUsed = true;
        // The tree's Animator needs a state named TreeFallAnim.
        tree.GetComponent<Animator>().Play("TreeFallAnim");
        GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(), treeFallSound, AudioManager.soundVolume, 0.5f);
    }

    /// <summary>
    /// Only damage from Toby fells the tree and shows the stairs, once; other actors have no effect.
    /// </summary>
    public override void Damaged(string actor)
    {
        if (actor == "Toby" && !isUsed)
        {
            ActiveStairs();
        }
    }

    public override void Destroyed()
    {
    }

    public override void Using(string actor)
    {
    }
}
