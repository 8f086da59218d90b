using UnityEngine;

public class Mushroom : MonoBehaviour {

    public bool tobyTrigger = false;
    public bool mindyTrigger = false;
    
    void OnTriggerExit2D(Collider2D col)
    {
        //Wanneer het personage uit de trigger collision gaat
        if (col.gameObject.name == "Toby")
        {
            tobyTrigger = false;
        }

        if (col.gameObject.name == "Mindy")
        {
            mindyTrigger = false;
        }
    }


    /// <summary>
    /// Stay sets these flags again every physics step, so they come back true even if something
    /// else cleared them.
    /// </summary>
    void OnTriggerStay2D(Collider2D col)
    {
        //Als het personage in de trigger zit wordt de boolean op true gezet
        if (col.gameObject.name == "Toby")
        {
            tobyTrigger = true;
        }

        if (col.gameObject.name == "Mindy")
        {
            mindyTrigger = true;
        }


    }
}
