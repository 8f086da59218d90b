/*
 * Holds the key bindings as a serialized list of named slots, each with a display string and a
 * KeyCode. Awake turns each slot's PlayerPrefs string into a KeyCode, then copies the first 13
 * slots into the named fields that gameplay reads. SetKeyInputs saves one new string and repeats
 * that whole pass, which keeps the fields, the list and PlayerPrefs in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class KeyMapping : MonoBehaviour
{
	
	protected bool updateKeys;
	private string unknown;
	
	[System.Serializable]
	public class InputManager
	{
		public string inputKeyName;
		public string inputKey;
		public KeyCode keyCode;
	}
	
	/// <summary>
	/// Slot order is fixed: LoadKeys reads indices 0 to 5 as Mindy's left, right, crouch, jump,
	/// action and interact, 6 to 11 as the same for Toby, and 12 as the camera toggle.
	/// </summary>
	public List<InputManager> inputManager = new List<InputManager>();
	
	//Initialisierung aller Tasten
	public KeyCode leftMindy;
	public KeyCode rightMindy;
	public KeyCode crouchMindy;
	public KeyCode jumpMindy;
	public KeyCode actionMindy;
	public KeyCode interactMindy;
	public KeyCode leftToby;
	public KeyCode rightToby;
	public KeyCode crouchToby;
	public KeyCode jumpToby;
    public KeyCode actionToby;
    public KeyCode interactToby;
	public KeyCode toggleCamera;
	
	void Awake()
	{
		InitializeKeyBinds();
		LoadKeys();
	}
	
	public void LoadKeys()
	{
		// Throws if the list holds fewer than 13 entries.
		leftMindy = inputManager[0].keyCode;
		rightMindy = inputManager[1].keyCode;
		crouchMindy = inputManager[2].keyCode;
		jumpMindy = inputManager[3].keyCode;
		actionMindy = inputManager[4].keyCode;
		interactMindy = inputManager[5].keyCode;
		leftToby = inputManager[6].keyCode;
		rightToby = inputManager[7].keyCode;
		crouchToby = inputManager[8].keyCode;
		jumpToby = inputManager[9].keyCode;
        actionToby = inputManager[10].keyCode;
        interactToby = inputManager[11].keyCode;
		toggleCamera = inputManager[12].keyCode;
	}
	
	private void InitializeKeyBinds()
	{		
		if (inputManager == null)
		{
			GameObject.Find("KeyConfigImage").GetComponent<KeyConfigManager>().resetToDefault();
		} else {
			foreach (InputManager input in inputManager)
			{

				// A name that was never saved comes back as an empty string, which falls to the
				// default case and yields KeyCode.None.
				input.inputKey = PlayerPrefs.GetString(input.inputKeyName);
				// Multi-word names are mapped one by one; "LetfControl" matches the exact string
				// KeyConfigManager stores for the left Control key.
				switch(input.inputKey){
					case "Space":
						input.keyCode = KeyCode.Space;
						break;
					case "LetfControl":
						input.keyCode = KeyCode.LeftControl;
						break;
					case "LeftShift":
						input.keyCode = KeyCode.LeftShift;
						break;
					case "RightControl":
						input.keyCode = KeyCode.RightControl;
						break;
					case "RightShift":
						input.keyCode = KeyCode.RightShift;
						break;
					case "UpArrow":
						input.keyCode = KeyCode.UpArrow;
						break;
					case "DownArrow":
						input.keyCode = KeyCode.DownArrow;
						break;
					case "LeftArrow":
						input.keyCode = KeyCode.LeftArrow;
						break;
					case "RightArrow":
						input.keyCode = KeyCode.RightArrow;
						break;
					case "None":
						input.keyCode = KeyCode.None;
						break;
					default:
						// unknown only tests whether any letter or digit remains; the parse below
						// uses the unstripped string.
						unknown = Regex.Replace(input.inputKey, "[^a-zA-Z0-9]", string.Empty);
						if(unknown == string.Empty) {
							input.keyCode = KeyCode.None;
						} else {
							// A digit names its Alpha key; a name is matched ignoring case, so a typed
							// letter and a saved default such as "LeftControl" both parse.
							input.keyCode = (KeyCode) System.Enum.Parse(typeof(KeyCode), (char.IsDigit(input.inputKey[0]) ? "Alpha" : "") + input.inputKey, true);
						}
						break;
				}
			}
		}
	}
	
	//getter of Keyes from Menu
	public InputManager GetKeyInputs(int indexValue)
	{
		// Returns the live slot object, so a caller's changes to it change the bindings.
		return inputManager[indexValue];
	}
	
	//setter of new options
	public void SetKeyInputs(int buttonNumber, string keyPressed)
	{
		inputManager[buttonNumber].inputKey = keyPressed;
		PlayerPrefs.SetString(inputManager[buttonNumber].inputKeyName, keyPressed);
		InitializeKeyBinds();
		LoadKeys();
		Debug.Log("Keyes were loaded");
		updateKeys = true;
	}
}
