using UnityEngine;

/// <summary>
/// Base of Toby and Mindy: the status the lift area sets, the info boxes, spooky areas, the lift
/// and the basket read, and the Object the player touches.
/// </summary>
public abstract class PlayerClass : MonoBehaviour
{
    public struct CharInfo
    {
        public bool isPushBack;
        public bool isCrouching;
        public bool isPushing;
        public bool interactIsPressed;
        public bool actionIsPressed;
    }

    // "lift" inside a lift area, empty outside
    public string status = string.Empty;

    // Filled by the player at the end of each move; isPushing there is walking into a Box
    protected CharInfo charInfo;

    // The Object the player touches, null when none
    protected Object activeObject;

    // Last set by the box the player pushes
    private bool pushing;

    public void setStatus(string newStatus)
    {
        status = newStatus;
    }

    public CharInfo GetCharInfo()
    {
        CharInfo info = charInfo;
        info.isPushing = charInfo.isPushing || pushing;
        return info;
    }

    public void setPushing(bool isPushing)
    {
        pushing = isPushing;
    }

    // 1 facing right, -1 facing left
    public int GetFaceDirection()
    {
        return GetComponent<SpriteRenderer>().flipX ? -1 : 1;
    }

    public abstract void ActiveObject(string tag);

    void OnTriggerEnter2D(Collider2D col)
    {
        // The Object is on the collider's object or a parent of it
        Object touched = col.GetComponentInParent<Object>();
        if (touched != null)
        {
            activeObject = touched;
            ActiveObject(touched.tag);
        }
    }

    void OnTriggerStay2D(Collider2D col)
    {
        // Takes up an Object still touched after leaving another one
        if (activeObject == null)
        {
            OnTriggerEnter2D(col);
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        // A destroyed Object reads as null, so it is forgotten as well
        if (activeObject == null || col.GetComponentInParent<Object>() == activeObject)
        {
            activeObject = null;
            ActiveObject(string.Empty);
        }
    }
}
