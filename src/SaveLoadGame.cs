/*
 * Keeps one checkpoint as JSON in a Saves folder under persistentDataPath. SaveCheckPoint replaces
 * SaveData.current and writes it. Load reads the file into savedGame, keeping the old value when
 * the file is missing, parsing throws ArgumentException, or the result is null.
 */
using UnityEngine;
using System.IO;

public static class SaveLoadGame {
	
	public static SaveData savedGame = new SaveData();
	
	public static void Save()
	{
		if(!Directory.Exists (Application.persistentDataPath + "/Saves")){
			Directory.CreateDirectory(Application.persistentDataPath + "/Saves");
		}
		// savedGame then refers to the same object as SaveData.current.
		savedGame = SaveData.current;
		File.WriteAllText(Application.persistentDataPath + "/Saves/savedGame.problem", JsonUtility.ToJson(savedGame));
	}

	public static void Load()
	{
		if(File.Exists( Application.persistentDataPath + "/Saves/savedGame.problem")){
			try {
				SaveData loaded = JsonUtility.FromJson<SaveData>(File.ReadAllText(Application.persistentDataPath + "/Saves/savedGame.problem"));
				if (loaded != null) {
					savedGame = loaded;
				}
			} catch (System.ArgumentException) {
			}

		}
	}	

	public static void SaveCheckPoint(int scene, int position)
	{
		SaveData.current = new SaveData
		{
			scene = scene,
			position = position
		};
		Save();
	}
}
