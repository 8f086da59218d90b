using UnityEngine;
using UnityEngine.SceneManagement;

//only for the end scene 
public class EndSceneUIBehavior : MonoBehaviour
{
	//time till the MenuScene get loaded
	public float timeBeforeLoadMenuScene;
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Automatically returns to the menu after the delay; Cancel returns sooner.
		Invoke("LoadMenuScene", timeBeforeLoadMenuScene);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(Input.GetButtonDown("Cancel"))
		{
			LoadMenuScene();
		}
	}

	/// <summary>
	/// Loads the menu scene.
	/// </summary>
	void LoadMenuScene()
	{
		SceneManager.LoadScene(0);
	}
}
