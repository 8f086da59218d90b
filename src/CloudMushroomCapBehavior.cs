/*
 * Spawns a cloud from cloudPrefab at cloudSpawnPosition when Mindy damages the cap. It spawns only
 * after the stump has called EnableToSpawnCloud, and not during cooldown. SpawnCloud sets
 * isCooldown and schedules Cooldown to clear it after cooldownTime seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudMushroomCapBehavior : Object
{
    public GameObject cloudPrefab;
    public GameObject cloudSpawnPosition;

    /// <summary>
    /// Starts false; the stump sets it through EnableToSpawnCloud when it breaks.
    /// </summary>
    private bool isEnableToSpawnCloud = false;

    /// <summary>
    /// Set by SpawnCloud and cleared only by the scheduled Cooldown call.
    /// </summary>
    private bool isCooldown;
    public float cooldownTime;

    public List<GameObject> clouds = new List<GameObject>();

    public void EnableToSpawnCloud()
    {
        isEnableToSpawnCloud = true;
    }

    void Cooldown()
    {
        isCooldown = false;
    }

    void SpawnCloud()
    {
        Instantiate(cloudPrefab, cloudSpawnPosition.transform.position, Quaternion.identity);
        isCooldown = true;
        Invoke("Cooldown", cooldownTime);
    }

    /// <summary>
    /// Hits that fail any check are dropped, not queued, so a Mindy hit during cooldown produces
    /// nothing later.
    /// </summary>
    public override void Damaged(string actor)
    {
        if (actor == "Mindy" && isEnableToSpawnCloud == true && isCooldown == false)
        {
            SpawnCloud();
        }
    }

    public override void Destroyed() 
    {

    }

    public override void Using(string actor) 
    { 

    }

}
