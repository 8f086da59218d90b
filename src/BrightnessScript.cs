using UnityEngine;

public class BrightnessScript : MonoBehaviour {

	public float lightIntensityValue;
	public float lightValue;

	
	void Awake()
	{
		// The ambient intensity is always applied from the inspector value, saved or not.
		RenderSettings.ambientIntensity = lightIntensityValue;

		// A saved brightness becomes a grey ambient colour; without one, ambient light is left
		// unchanged.
		if(PlayerPrefs.HasKey("lightIntensity"))
		{
			lightValue = PlayerPrefs.GetFloat("lightIntensity");
			print(lightValue);
			RenderSettings.ambientLight = new Color(lightValue,lightValue,lightValue,1);
		}
		else
		{
			lightValue = 0.5f;
		}

	}

	//a Light setter funktion for spezial cases where light should changed without saving
	public void SetBrightness(float lightValue)
	{
		RenderSettings.ambientLight = new Color (lightValue, lightValue, lightValue, 1);
	}
}
