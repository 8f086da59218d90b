using UnityEngine;

/// <summary>
/// No behaviour: Start and Update are both empty.
/// </summary>
public class soundEffectManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
