using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    /// <summary>
    /// position is the spawn index that gets saved when a player touches this checkpoint.
    /// </summary>
    public int scene;
    public int position;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /* register checkpoint when player touches it */
    void OnTriggerEnter2D(Collider2D col)
    {
        // Only colliders tagged Player save here; anything else passes through.
        if (col.gameObject.tag == "Player")
        {
            SaveLoadGame.SaveCheckPoint(scene, position);
        }
    }
}
