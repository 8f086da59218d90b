using UnityEngine;

public class StoryText : MonoBehaviour
{
    public float speed;

    bool isPlayerArrive;
    Color alphaFadedColor;

    // Start is called before the first frame update
    void Start()
    {
        // Starts as fully transparent white; once triggered it only fades in.
        alphaFadedColor = Color.white;
        alphaFadedColor.a = 0;

        GetComponent<SpriteRenderer>().color = alphaFadedColor;

        isPlayerArrive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlayerArrive)
        {
            // Adds speed * fixedDeltaTime per rendered frame: with speed 1 and the default 0.02,
            // alpha reaches 1 after 50 frames.
            alphaFadedColor.a += speed * Time.fixedDeltaTime;
            GetComponent<SpriteRenderer>().color = alphaFadedColor;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            isPlayerArrive = true;
        }
    }
}
