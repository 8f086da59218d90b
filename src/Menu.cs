/*
 * Drives the main menu and, with isThisPauseMenu set, the options and key-config part of the pause
 * menu, by enabling and disabling Canvas components from UI button handlers. Opening options fills
 * the sliders; Accept writes them to PlayerPrefs, and Back reloads saved values, discarding edits.
 * StartGame saves a fresh checkpoint before loading scene 1, while ContinueGame loads scene 1
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	public Canvas BackGroundCanvas;
	public Canvas ExitMenu;
	public Canvas StartMenu;
	public Canvas OptionsMenu;
	public Canvas KeyConfigMenu;
	public Canvas CreditsMenu;
	public Canvas HelpMenu;
	public GameObject keyConfigImage;
	public GameObject controllerConfigImage;
	public bool isThisPauseMenu;

	void Start () {
		// The pause menu has no start, credits, help or exit canvases, so those fields are set up
		// only when isThisPauseMenu is false.
		if (!isThisPauseMenu) {
			//Handles set up at start of the Menu
			BackGroundCanvas = BackGroundCanvas.GetComponent<Canvas>();
			StartMenu = StartMenu.GetComponent<Canvas>();
			CreditsMenu = CreditsMenu.GetComponent<Canvas>();
			HelpMenu = HelpMenu.GetComponent<Canvas>();
			ExitMenu = ExitMenu.GetComponent<Canvas>();
			CreditsMenu.enabled = false;
			HelpMenu.enabled = false;
			ExitMenu.enabled = false;
		}
		OptionsMenu = OptionsMenu.GetComponent<Canvas>();
		KeyConfigMenu = KeyConfigMenu.GetComponent<Canvas>();
		// Both panels start hidden; GameMenuBehavior fades its panels by watching these enabled
		// flags.
		OptionsMenu.enabled = false;
		KeyConfigMenu.enabled = false;
	}

	public void KeyBindings()
	{
    }

	public void StartGame()
	{
		SaveLoadGame.SaveCheckPoint(1, 0);
		SceneManager.LoadScene(1);
	}

	public void ContinueGame()
	{
		SceneManager.LoadScene(1);
	}

	public void OptionsPress()
	{
		OptionsMenu.enabled = true;
		// GetFloat gives 0 when brightness was never saved, so the slider then starts at 0.
		float brightnessValue = PlayerPrefs.GetFloat("lightIntensity");
		// Sliders are looked up by GameObject name on each call, so their scene names must stay as
		// written here.
		GameObject.Find("BrightnessSlider").GetComponent<Slider>().value = brightnessValue;
		// Sound and music sliders are filled from the saved volumes, 1 where never saved.
		float soundValue = AudioManager.soundVolume;
		GameObject.Find("SoundSlider").GetComponent<Slider>().value = soundValue;
		float musicValue = AudioManager.maxMusicVolume;
		GameObject.Find("MusicSlider").GetComponent<Slider>().value = musicValue;
		if (!isThisPauseMenu) {
			ExitMenu.enabled = false;
			CreditsMenu.enabled = false;
			StartMenu.enabled = false;
		}
	}

	public void OptionsAcceptPress()
	{
		float brightnessValue = GameObject.Find("BrightnessSlider").GetComponent<Slider>().value;
		// Brightness is stored under the key BrightnessScript reads in Awake, so it takes effect
		// when a scene next loads.
		PlayerPrefs.SetFloat("lightIntensity", brightnessValue);
		float soundValue = GameObject.Find("SoundSlider").GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("soundVolume", soundValue);
		float musicValue = GameObject.Find("MusicSlider").GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("musicVolume", musicValue);
		if (!isThisPauseMenu) {
			BackGroundCanvas.enabled = true;
			StartMenu.enabled = true;
		}
		OptionsMenu.enabled = false;
	}

	public void OptionsBackPress()
	{
		// Sliders are restored from PlayerPrefs here; a volume that was never saved reads as 0,
		// unlike in OptionsPress, which reads AudioManager's values.
		float brightnessValue = PlayerPrefs.GetFloat("lightIntensity");
		GameObject.Find("BrightnessSlider").GetComponent<Slider>().value = brightnessValue;
		float soundValue = PlayerPrefs.GetFloat("soundVolume");
		GameObject.Find("SoundSlider").GetComponent<Slider>().value = soundValue;
		float musicValue = PlayerPrefs.GetFloat("musicVolume");
		GameObject.Find("MusicSlider").GetComponent<Slider>().value = musicValue;
		if (!isThisPauseMenu) {
			BackGroundCanvas.enabled = true;
			StartMenu.enabled = true;
		}
		OptionsMenu.enabled = false;
	}

	public void toggleFullscreen()
	{
		Screen.fullScreen = !Screen.fullScreen;
	}

	public void SwitchAspectratio(Dropdown dropdown)
	{
		if(dropdown.value == 0) Debug.Log("dd0-16:10");
		if(dropdown.value == 1) Debug.Log("dd1-16:9");
		if(dropdown.value == 2) Debug.Log("dd2-4:3");
	}

	public void SwitchReso(Dropdown dropdown)
	{
		Resolution res = Screen.currentResolution;
		bool isFullscreen = Screen.fullScreen;


		// Choice 0 sets 1920x1200 and choice 1 sets 1920x1080, each keeping the current fullscreen
		// flag.
		if (dropdown.value == 0)
        {
            Debug.Log("dd0");
			Screen.SetResolution(1920, 1200, isFullscreen);
        }

        if (dropdown.value == 1)
        {
            Debug.Log("dd1");
			Screen.SetResolution(1920, 1080, isFullscreen);
        }

        if (dropdown.value == 2)
        {
            Debug.Log("dd2");
        }
    } 

    public void KeyConfig() {
		KeyConfigMenu.enabled = true;
		OptionsMenu.enabled = false;
	}

	/// <summary>
	/// Both Accept and Back only return to the options panel, since KeyMapping saves each binding
	/// as soon as it is chosen.
	/// </summary>
	public void KeyConfigAcceptPress() {
		KeyConfigMenu.enabled = false;
		OptionsMenu.enabled = true;
	}

	public void KeyConfigBackPress() {
		KeyConfigMenu.enabled = false;
		OptionsMenu.enabled = true;
	}

	public void ControllerToggle(GameObject activate) {
		Debug.Log(activate);
		// Shows whichever of the two images was passed and hides the other; any other object
		// changes nothing.
		if (activate == keyConfigImage) {
			Debug.Log(1);
			keyConfigImage.SetActive(true);
			controllerConfigImage.SetActive(false);
		} else if (activate == controllerConfigImage) {
			Debug.Log(2);
			controllerConfigImage.SetActive(true);
			keyConfigImage.SetActive(false);
		}
	}

	/// <summary>
	/// Credits, Help and Exit each hide the start canvas and show their own, and their back
	/// handlers reverse that.
	/// </summary>
	public void CreditsPress()
	{
		CreditsMenu.enabled = true;
		OptionsMenu.enabled = false;
		ExitMenu.enabled = false;
		StartMenu.enabled = false;
	}

	public void CreditsBackPress()
	{
		CreditsMenu.enabled = false;
		StartMenu.enabled = true;
	}

	public void HelpPress()
	{
		HelpMenu.enabled = true;
		OptionsMenu.enabled = false;
		ExitMenu.enabled = false;
		StartMenu.enabled = false;
	}

	public void HelpBackPress()
	{
		HelpMenu.enabled = false;
		StartMenu.enabled = true;
	}

	public void ExitPress()
	{
		ExitMenu.enabled = true;
		OptionsMenu.enabled = false;
		StartMenu.enabled = false;
		CreditsMenu.enabled = false;
	}

	public void ExitNoPress()
	{
		ExitMenu.enabled = false;
		StartMenu.enabled = true;
	}

	public void ExitGame()
	{
		Application.Quit();
	}
}
