/*
 * Shows on a key-binding button the key now bound to slot keyBindValue, read from the main
 * camera's KeyMapping at Start; setText replaces the label later.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeButtonScript : MonoBehaviour
{
	private KeyMapping.InputManager KeyMapInMenu;
	public int keyBindValue;
	public Text buttonText;

	void Start()
	{
		ChangeKeyLoadButton();
    }

	void ChangeKeyLoadButton()
	{
		KeyMapInMenu = Camera.main.GetComponent<KeyMapping>().GetKeyInputs(keyBindValue);
        buttonText.text = KeyMapInMenu.inputKey;
	}
	
	public void setText(string keyPressed)
	{
		buttonText.text = keyPressed;
	}

}
