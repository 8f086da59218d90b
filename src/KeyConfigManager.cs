/*
 * Rebinds keys from the key-config screen. A button calls setButtonActive with a slot index, and
 * Update then keeps polling the keyboard each frame until a key is read. ChangeButton normalises
 * the key name, clears that key from any other slot, writes it through KeyMapping and sets the
 * selection back to -1. Index 14 restores defaultButtons instead.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public class KeyConfigManager : MonoBehaviour {

	public List<GameObject> buttons;
	public List<KeyCode> defaultButtons;
	private int buttonSelected;
	private string unknown;

	//Use this for initialization
	void Start () {
		// -1 means no slot is waiting for a key, so Update does nothing.
		buttonSelected = -1;
	}
	
	//Update is called once per frame
	void Update () {
		//only if buttonSelected is >-1: continue
		//14 default button
		if (buttonSelected == 14) {
			resetToDefault();
		} else if (buttonSelected > -1) {
			setButtonActive(buttonSelected);
		}
	}

	//setter which active the buttons with keyboard to open string input
	public void setButtonActive(int buttonNumber) {
		buttonSelected = buttonNumber;
		//setting keys
		if(Input.GetKeyDown(KeyCode.LeftControl)) //306
		{
			ChangeButton("LetfControl");
		}
		else if(Input.GetKeyDown(KeyCode.LeftShift)) //304
		{
			ChangeButton("LeftShift");
		}
		else if(Input.GetKeyDown(KeyCode.RightControl)) //305
		{
			ChangeButton("RightControl");
		}
		else if(Input.GetKeyDown(KeyCode.RightShift)) //303
		{
			ChangeButton("RightShift");
		}
		else if (Input.GetKeyDown(KeyCode.UpArrow)) //273
		{
			ChangeButton("UpArrow");
		}
		else if (Input.GetKeyDown(KeyCode.DownArrow)) //274
		{
			ChangeButton("DownArrow");
		}
		else if (Input.GetKeyDown(KeyCode.LeftArrow)) //276
		{
			ChangeButton("LeftArrow");
		}
		else if (Input.GetKeyDown(KeyCode.RightArrow)) //275
		{
			ChangeButton("RightArrow");
		}
		else if(Input.anyKeyDown)
		{
			Debug.Log("This was done");
			// inputString is empty when the key gives no character, for example a function key.
			// Nothing is bound then, and the slot stays selected and is polled again next frame.
			if(Input.inputString.ToCharArray().Length > 0)
            {
				// Only the first typed character is used, upper-cased, so pressing a binds "A".
				ChangeButton(Input.inputString.ToCharArray()[0].ToString().ToUpper());
			}
		}
    }

    public void ChangeButton(string keyPressed)
    {
		KeyMapping keyMap = Camera.main.GetComponent<KeyMapping>();
        // A space is renamed before stripping, because the regex below would remove it and the
        // slot would get None.
        if (keyPressed == " ")
        {
            keyPressed = "Space";
        }
        keyPressed = Regex.Replace(keyPressed, "[^a-zA-Z0-9]", string.Empty);
        if (keyPressed == string.Empty)
        {
            keyPressed = "None";
        }
        // Clears any other action that already uses this key; the list must contain no more than
        // 13 entries.
        for(int i = 0; i < buttons.Count; i++)
        {
            if(keyPressed == keyMap.inputManager[i].inputKey)
            {
                keyMap.SetKeyInputs(i, KeyCode.None.ToString());
                buttons[i].GetComponent<ChangeButtonScript>().setText(KeyCode.None.ToString());
            }
        }
        // Relies on buttonSelected still holding the slot chosen through setButtonActive.
        buttons[buttonSelected].GetComponent<ChangeButtonScript>().setText(keyPressed);
        keyMap.SetKeyInputs(buttonSelected, keyPressed);
		buttonSelected = -1;
    }

    public void resetToDefault()
    {
        KeyMapping keyMap = Camera.main.GetComponent<KeyMapping>();
        // Needs at least 13 entries in defaultButtons, buttons and the key map.
        for (int i = 0; i < 13; i++)
        {
            keyMap.SetKeyInputs(i, defaultButtons[i].ToString());
            buttons[i].GetComponent<ChangeButtonScript>().setText(defaultButtons[i].ToString());
        }
        buttonSelected = -1;
    }
}
