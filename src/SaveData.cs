/*
 * Holds a saved checkpoint as a scene and a position index, both starting at zero.
 */
using UnityEngine;

[System.Serializable]
public class SaveData {
    
    public static SaveData current;

    public int scene;
    public int position;

    /* default save class data */
    public SaveData()
    {
        scene = 0;
        position = 0;
    }

}
