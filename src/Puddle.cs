/*
 * Each physics step, spawns a bubble prefab at the puddle's start position once more than
 * spawngoaltimer seconds have passed since the last spawn.
 */
using UnityEngine;

public class Puddle : MonoBehaviour
{
    public float spawngoaltimer;
    private float spawntime;
    private float spawntimerunner;
    public GameObject bubbleprefab;
    public GameObject puddle;
    private Vector2 puddleposition;



    void Start()
    {
        // The position is read only once here, so moving the puddle later does not move the spawn
        // point.
        puddleposition = puddle.transform.position;
    }

    void FixedUpdate()
    {
        Spawner();
    }

    void Spawner()
    {
        spawntimerunner = Time.time;

        // spawntime starts at zero, so with spawngoaltimer 2 bubbles appear roughly every 2
        // seconds, starting just after 2 seconds of game time.
        if (spawntimerunner - spawntime > spawngoaltimer)
        {
            Instantiate(bubbleprefab, puddleposition, Quaternion.identity);
            spawntime = spawntimerunner;
        }
    }
}
