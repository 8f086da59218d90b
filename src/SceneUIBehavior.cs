using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneUIBehavior : MonoBehaviour
{
    public float timeBeforeLoadMenu;
    // Start is called before the first frame update
    void Start()
    {
        // Returns to the menu (scene 0) after timeBeforeLoadMenu seconds, or earlier while Escape
        // is held.
        Invoke("LoadMenuScene", timeBeforeLoadMenu);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            LoadMenuScene();
        }
    }
    void LoadMenuScene()
    {
        SceneManager.LoadScene(0);
    }
}
