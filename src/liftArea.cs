using UnityEngine;

public class liftArea : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Reapplied every physics step while inside, so the lift status holds even if something else
    /// changes it.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            col.gameObject.GetComponent<PlayerClass>().setStatus("lift");
        }
    }

    /* when player leaves lift area, set status to empty string*/
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // Clears the status on exit, whatever set it.
            col.gameObject.GetComponent<PlayerClass>().setStatus(string.Empty);
        }
    }
}
