/*
 * Places Toby and Mindy at a spawn point on start, either a fixed index for testing or the saved
 * checkpoint, and sends both back to the saved checkpoint whenever either leaves the play area.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawningBehavior : MonoBehaviour
{
    GameObject toby;
    GameObject mindy;
    public List<GameObject> spawnList;
    public int SpawnNumber = -1;
    public Vector2 gameBoundary;
    int currentCheckpoint;

    // Start is called before the first frame update
    void Start()
    {
        toby = GameObject.Find("Toby");
        mindy = GameObject.Find("Mindy");

        // -1 means no override, so the saved checkpoint is used.
        if (SpawnNumber != -1)
        {
            LoadSpecificCheckpoint(SpawnNumber);
        } else {
            LoadCheckpoint();
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // The play area is the box from -gameBoundary to +gameBoundary: with x 50, Toby at x -51
        // triggers a reload.
        if ((Mathf.Abs(toby.transform.position.x) > gameBoundary.x || Mathf.Abs(toby.transform.position.y) > gameBoundary.y)
            || (Mathf.Abs(mindy.transform.position.x) > gameBoundary.x || Mathf.Abs(mindy.transform.position.y) > gameBoundary.y))
        {
            LoadCheckpoint();
        }
    }

    /* load current checkpoint/spawn position */
    public void LoadCheckpoint()
    {
        SaveLoadGame.Load();

        Debug.Log(SaveLoadGame.savedGame.position);
        
        // The saved position is an index into spawnList, and both characters go to that one spawn.
        currentCheckpoint = SaveLoadGame.savedGame.position;

        toby.gameObject.transform.position = spawnList[currentCheckpoint].gameObject.transform.position;
        mindy.gameObject.transform.position = spawnList[currentCheckpoint].gameObject.transform.position;

        // Children of both characters are destroyed on every reload.
        foreach (Transform child in toby.transform)
        {
            Destroy(child.gameObject);
        }

        foreach (Transform child in mindy.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /* load a specific checkpoint, used for testing*/
    public void LoadSpecificCheckpoint(int currentCheckpoint)
    {
        toby.gameObject.transform.position = spawnList[currentCheckpoint].gameObject.transform.position;
        mindy.gameObject.transform.position = spawnList[currentCheckpoint].gameObject.transform.position;
    }
}
