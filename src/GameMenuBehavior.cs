/*
 * Runs the in-game pause menu: the Cancel button calls Pause, which flips isPause and shows or
 * hides the menu object. Each frame, Update moves the CanvasGroup alpha of the menu, options and
 * key-config panels up or down by fadingSpeed, following which Menu canvases are enabled. It also
 * sets Time.timeScale to 0 while paused and to 1 otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenuBehavior : MonoBehaviour {

    private bool isPause;
	public GameObject menu;
	public GameObject options;
	public GameObject keyConfigs;
	public float fadingSpeed;
	private Menu pauseMenu;

	void Awake()
	{
		isPause = false;
		menu.SetActive(false);
		menu.GetComponent<CanvasGroup>().alpha = 0;
		options.GetComponent<CanvasGroup>().alpha = 0;
		keyConfigs.GetComponent<CanvasGroup>().alpha = 0;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetButtonDown("Cancel")) {
			Pause();
		}

		if (isPause) {
			menu.GetComponent<CanvasGroup>().alpha += fadingSpeed;


			if (options.GetComponent<Menu>().OptionsMenu.enabled)
			{
				options.GetComponent<CanvasGroup>().alpha += fadingSpeed;
			}
			else
			{
				options.GetComponent<CanvasGroup>().alpha -= fadingSpeed;
			}

			if (keyConfigs.GetComponent<Menu>().KeyConfigMenu.enabled)
			{
				keyConfigs.GetComponent<CanvasGroup>().alpha += fadingSpeed;
			}
			else
			{
				keyConfigs.GetComponent<CanvasGroup>().alpha -= fadingSpeed;
			}


			// Update still runs at timeScale 0, and these fade steps are per frame rather than
			// scaled by Time.deltaTime, so fading goes on while the game is frozen.
			Time.timeScale = 0;
        }
		else
		{	
        	menu.GetComponent<CanvasGroup>().alpha -= fadingSpeed;
			options.GetComponent<CanvasGroup>().alpha -= fadingSpeed;
			keyConfigs.GetComponent<CanvasGroup>().alpha -= fadingSpeed;
            Time.timeScale = 1;
    	}
	}
    
    public void Pause()
    {
        isPause = !isPause;

		menu.SetActive(isPause);

		// Closing the pause also disables the options and key-config canvases, so the next pause
		// opens on the main pause panel only.
		if (!isPause) {
			options.GetComponent<Menu>().OptionsMenu.enabled = false;
			keyConfigs.GetComponent<Menu>().KeyConfigMenu.enabled =false;
		}
    }

	public void UnPause()
	{
		isPause = !isPause;
	
		menu.SetActive(isPause);
	
		if (!isPause) {
			options.GetComponent<Menu>().OptionsMenu.enabled = false;
			keyConfigs.GetComponent<Menu>().KeyConfigMenu.enabled =false;

		}
	}

	public void Options () {
        GetComponentInChildren<Menu>().OptionsPress();
	}

	public void LoadCheckPoint() {
		SaveLoadGame.Load();
		SceneManager.LoadScene(SaveLoadGame.savedGame.scene);
		
	}

	public void SaveAndQuit () {
		SceneManager.LoadScene (0);
	}
	

}
