/*
 * Runs the granny encounter as a state machine: 0 idle, 1 knocked down, 2 gone. Update polls
 * herBack and deathTrigger each frame. A back hit while idle toggles both spooky areas, enables
 * the death trigger and schedules Recover. A Mindy hit on the death trigger while down calls Die,
 * which cancels Recover, disables the areas, trigger and roadblock, and releases both characters.
 * Recover toggles the areas back and widens spookyArea's collider for three seconds.
 */
using UnityEngine;

public class GrannyBehavior : MonoBehaviour
{
    public GameObject spookyArea;
    public GameObject spookyArea2;
    public GameObject herBack;
    public GameObject deathTrigger;
    public GameObject roadBlock;

    public float timeToRecover;
    public float sweapOffset;

    private int state;

    private Animator animator;

    public int ANIMATIONIDLE;
    public int ANIMATIONDOWN;
    public int ANIMATIONFLYAWAY;

    public AudioClip hit;
    public AudioClip die;

    // Start is called before the first frame update
    void Start()
    {
        state = 0;
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The death check comes first, so a second hit wins while down. State 2 matches no branch,
        // so Update does nothing after death.
        if (deathTrigger.GetComponent<GrannyDeathTrigger>().isHerHitAgain() == true && state == 1)
        {
            Die();
        }
        else if (herBack.GetComponent<GrannyBackBehavior>().isHerHit() == true && state == 0)
        {
            GoingToDie();
        }
        else if (state == 0)
        {
            Idle();
            // While idle, the death trigger is forced inactive every frame, so it can only
            // register hits during state 1.
            deathTrigger.SetActive(false);
        }
    }
    //Idle
    void Idle()
    {
        PlayAnimation(ANIMATIONIDLE);
    }

    //goingToDie
    void GoingToDie()
    {
        GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(), hit, AudioManager.soundVolume,0.5f);
        spookyArea.GetComponent<SpookyAreaBehavior>().ToggleSpooky();
        spookyArea2.GetComponent<SpookyAreaBehavior>().ToggleSpooky();
        state = 1;
        deathTrigger.SetActive(true);
        // Recover runs after timeToRecover seconds unless Die cancels it first.
        Invoke("Recover", timeToRecover);
        PlayAnimation(ANIMATIONDOWN);
    }

    void Die()
    {
        GetComponent<AudioManager>().PlaySoundEffect(GetComponent<AudioSource>(), die, AudioManager.soundVolume, 0.5f);
        // Without this cancel, a pending Recover would toggle the areas and set the state back to
        // 0 after death.
        CancelInvoke("Recover");
        state = 2;

        spookyArea2.GetComponent<SpookyAreaBehavior>().ToggleSpooky();

        spookyArea.SetActive(false);
        spookyArea2.SetActive(false);

        deathTrigger.SetActive(false);
        roadBlock.SetActive(false);

        GameObject.Find("Toby").GetComponent<Toby>().UnPushBack();
        GameObject.Find("Mindy").GetComponent<Mindy>().UnPushBack();

        PlayAnimation(ANIMATIONFLYAWAY);


    }

    void Recover()
    {
        //revert everything
        spookyArea.GetComponent<SpookyAreaBehavior>().ToggleSpooky();
        BoxCollider2D spookyAreaBoxCollider = spookyArea.GetComponent<BoxCollider2D>();
        // Widens the collider by sweapOffset, and ResetEyeSweapMindyArea shrinks it by the same
        // amount 3 seconds later. For example, a width of 4 with an offset of 2 becomes 6, then 4
        // again.
        spookyAreaBoxCollider.size = new Vector2(spookyAreaBoxCollider.size.x + sweapOffset, spookyAreaBoxCollider.size.y);

        spookyArea2.GetComponent<SpookyAreaBehavior>().ToggleSpooky();
        herBack.GetComponent<GrannyBackBehavior>().Recover();
        state = 0;
        PlayAnimation(ANIMATIONIDLE);

        Invoke("ResetEyeSweapMindyArea", 3);
    }

    void ResetEyeSweapMindyArea()
    {
        print("reset");
        BoxCollider2D spookyAreaBoxCollider = spookyArea.GetComponent<BoxCollider2D>();
        spookyAreaBoxCollider.size = new Vector2(spookyAreaBoxCollider.size.x - sweapOffset, spookyAreaBoxCollider.size.y);
    }

    //play animation
    public void PlayAnimation(int animationvalue)
    {
        // The Animator's integer parameter AnimationSwitchValue selects the clip. The values come
        // from the ANIMATION fields.
        animator.SetInteger("AnimationSwitchValue", animationvalue);
    }
}
