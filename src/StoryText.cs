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
            // Adds speed a second: with speed 1, alpha reaches 1 after one second.
            alphaFadedColor.a += speed * Time.deltaTime;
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
