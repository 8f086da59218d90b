/*
 * Drives the menu, key-binding, save, spawn and audio scripts through the static engine. Each test
 * builds its objects with the EngineTest helpers, advances time with Engine.Frame or
 * Engine.Frames, and feeds keys and buttons through Input. It then checks canvases, player
 * preferences, the save file, the active scene or audio sources. Scenes are builder delegates
 * stored in Engine.scenes and run by Engine.Load, so anything captured from a scene is rebuilt on
 * each load. The save file sits under the temporary data folder the base constructor makes for
 * each test, so it is absent until a test writes a checkpoint.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class MenuTests : EngineTest
	{
		/// <summary>
		/// Brightness, sound and music sliders in that order, which is also the order
		/// lightIntensity, soundVolume and musicVolume are compared in.
		/// </summary>
		Slider[] sliders;

		/// <summary>
		/// The file SaveLoadGame writes checkpoints to, as JSON whose whole text the tests compare.
		/// </summary>
		static string SavePath => Path.Combine(Application.persistentDataPath, "Saves", "savedGame.problem");
		static int Scene() => SceneManager.GetActiveScene().buildIndex;
		static float[] Prefs(params string[] keys) => Array.ConvertAll(keys, PlayerPrefs.GetFloat);
		float[] SliderValues() => Array.ConvertAll(sliders, s => s.value);
		static Color Grey(float v) => new Color(v, v, v, 1);

		void Sliders() => sliders = new[] { Add<Slider>("BrightnessSlider"), Add<Slider>("SoundSlider"), Add<Slider>("MusicSlider") };

		/// <summary>
		/// A main-menu Menu with its seven canvases and the three sliders, all present before the
		/// first frame, which then disables the credits, help, exit, options and key-config panels.
		/// </summary>
		Menu MainMenu()
		{
			Menu m = Add<Menu>("Menu");
			m.BackGroundCanvas = Add<Canvas>("Bg");
			m.StartMenu = Add<Canvas>("Start");
			m.CreditsMenu = Add<Canvas>("Credits");
			m.HelpMenu = Add<Canvas>("Help");
			m.ExitMenu = Add<Canvas>("Exit");
			m.OptionsMenu = Add<Canvas>("Options");
			m.KeyConfigMenu = Add<Canvas>("KeyConfig");
			Sliders();
			return m;
		}

		// A pause menu's Menu, as the options and key-config objects carry it
		static Menu PauseMenu(string name, Transform parent = null)
		{
			Menu m = Add<Menu>(name);
			m.gameObject.AddComponent<CanvasGroup>();
			m.transform.SetParent(parent);
			m.isThisPauseMenu = true;
			m.OptionsMenu = Add<Canvas>(name + "Options");
			m.KeyConfigMenu = Add<Canvas>(name + "Keys");
			return m;
		}

		// The key-config panel: one button for each of the 13 bindings, defaults A..M
		static KeyConfigManager KeyConfig()
		{
			KeyConfigManager k = Add<KeyConfigManager>("KeyConfigImage");
			k.buttons = new List<GameObject>();
			k.defaultButtons = new List<KeyCode>();
			for (int i = 0; i < 13; i++)
			{
				ChangeButtonScript b = Add<ChangeButtonScript>("Button" + i);
				b.keyBindValue = i;
				b.buttonText = b.gameObject.AddComponent<Text>();
				k.buttons.Add(b.gameObject);
				k.defaultButtons.Add(KeyCode.A + i);
			}
			return k;
		}

		static string Shown(KeyConfigManager k, int i) => k.buttons[i].GetComponent<Text>().text;

		static SpawningBehavior Spawner(params Vector2[] spawns)
		{
			// SpawningBehavior works on the players found by these names; spawn boxes are added in
			// list order, so saved checkpoint position n selects point n, counting from 0.
			new GameObject("Toby");
			new GameObject("Mindy");
			SpawningBehavior s = Add<SpawningBehavior>("Spawning");
			s.gameBoundary = new Vector2(50, 20);
			s.spawnList = new List<GameObject>();
			foreach (Vector2 p in spawns)
				s.spawnList.Add(Box("Spawn", p, Vector2.one));
			return s;
		}

		static void AtSpawn(Vector3 spawn)
		{
			Assert.Equal(spawn, GameObject.Find("Toby").transform.position);
			Assert.Equal(spawn, GameObject.Find("Mindy").transform.position);
		}

		[Fact]
		public void MenuPanelsShowHideAndQuit()
		{
			Menu m = MainMenu();
			bool quit = false;
			Action onQuit = () => quit = true;
			Engine.Frame();
			Assert.All(new[] { m.CreditsMenu, m.HelpMenu, m.ExitMenu, m.OptionsMenu, m.KeyConfigMenu }, c => Assert.False(c.enabled));
			// Each press must show its panel and hide the start canvas, and each back or no button
			// must undo both.
			foreach (var (panel, press, back) in new (Canvas, Action, Action)[] {
				(m.CreditsMenu, m.CreditsPress, m.CreditsBackPress), (m.HelpMenu, m.HelpPress, m.HelpBackPress), (m.ExitMenu, m.ExitPress, m.ExitNoPress) })
			{
				press();
				Assert.True(panel.enabled && !m.StartMenu.enabled);
				back();
				Assert.True(!panel.enabled && m.StartMenu.enabled);
			}
			// ExitGame is seen through Application.quitting; the handler is removed at once so a
			// later quit cannot set this test's flag.
			Application.quitting += onQuit;
			m.ExitGame();
			Application.quitting -= onQuit;
			Assert.True(quit);
		}

		[Fact]
		public void StartGameSavesScene1_ContinueKeepsSave()
		{
			Menu m = null;
			// Every load of scene 0 runs this builder, so m points at the menu of the latest load
			// when ContinueGame is called.
			Engine.scenes[0] = () => m = MainMenu();
			Engine.Load(0);
			Engine.Frame();
			m.StartGame();
			Engine.Frame();
			Assert.Equal(1, Scene());
			// StartGame both loads scene 1 and writes a fresh checkpoint at scene 1, position 0.
			Assert.Equal("{\"scene\":1,\"position\":0}", File.ReadAllText(SavePath));
			SaveLoadGame.SaveCheckPoint(2, 3);
			Engine.Load(0);
			Engine.Frame();
			// ContinueGame also lands in scene 1 here, but unlike StartGame it leaves the stored
			// checkpoint (2, 3) in the file.
			m.ContinueGame();
			Engine.Frame();
			Assert.Equal(1, Scene());
			Assert.Equal("{\"scene\":2,\"position\":3}", File.ReadAllText(SavePath));
		}

		[Fact]
		public void OptionsFillAcceptSavesBackRestores()
		{
			Menu m = MainMenu();
			PlayerPrefs.SetFloat("soundVolume", 0.3f);
			PlayerPrefs.SetFloat("musicVolume", 0.6f);
			PlayerPrefs.SetFloat("lightIntensity", 0.4f);
			Engine.Frame();
			m.OptionsPress();
			Assert.True(m.OptionsMenu.enabled && !m.StartMenu.enabled);
			// OptionsPress fills the sliders from the saved preferences: brightness 0.4, sound
			// 0.3, music 0.6.
			Assert.Equal(new[] { 0.4f, 0.3f, 0.6f }, SliderValues());
			sliders[0].value = 0.1f; sliders[1].value = 0.2f; sliders[2].value = 0.7f;
			m.OptionsAcceptPress();
			Assert.Equal(new[] { 0.1f, 0.2f, 0.7f }, Prefs("lightIntensity", "soundVolume", "musicVolume"));
			Assert.True(!m.OptionsMenu.enabled && m.StartMenu.enabled);
			m.OptionsPress();
			Assert.Equal(new[] { 0.1f, 0.2f, 0.7f }, SliderValues());
			Array.ForEach(sliders, s => s.value = 0.9f);
			// Back discards the 0.9 edits and returns the sliders to the last accepted values,
			// 0.1, 0.2 and 0.7.
			m.OptionsBackPress();
			Assert.Equal(new[] { 0.1f, 0.2f, 0.7f }, SliderValues());
			Assert.True(!m.OptionsMenu.enabled && m.StartMenu.enabled);
		}

		[Fact]
		public void PauseMenuOptionsNeedNoStartCanvases()
		{
			Menu m = PauseMenu("Pause");
			Sliders();
			Engine.Frame();
			Assert.False(m.OptionsMenu.enabled || m.KeyConfigMenu.enabled);
			// Without start canvases the pause menu still opens, accepts and leaves its options,
			// and the accepted music value 0.5 survives the later back press.
			m.OptionsPress();
			sliders[2].value = 0.5f;
			m.OptionsAcceptPress();
			m.OptionsPress();
			m.OptionsBackPress();
			Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
			Assert.False(m.OptionsMenu.enabled);
		}

		[Fact]
		public void FullscreenAndResolution()
		{
			Menu m = Add<Menu>("Menu");
			Dropdown d = Add<Dropdown>("Resolution");
			Screen.SetResolution(800, 600, false);
			m.toggleFullscreen();
			Assert.True(Screen.fullScreen);
			m.toggleFullscreen();
			Assert.False(Screen.fullScreen);
			// Resolution option 0 is 1920x1200 and option 1 is 1920x1080; each keeps the current
			// full-screen state, windowed in the first call and full screen in the second.
			m.SwitchReso(d);
			Assert.Equal((1920, 1200, false), (Screen.width, Screen.height, Screen.fullScreen));
			Screen.fullScreen = true;
			d.value = 1;
			m.SwitchReso(d);
			Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
			Screen.SetResolution(800, 600, false);
			// After the aspect-ratio dropdown has been run through options 0 to 2, resolution
			// option 2 is expected to give 800x600 windowed.
			for (d.value = 0; d.value < 3; d.value++)
				m.SwitchAspectratio(d);
			d.value = 2;
			m.SwitchReso(d);
			Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
		}

		[Fact]
		public void KeyConfigPanelAndControllerToggle()
		{
			Menu m = MainMenu();
			GameObject keys = m.keyConfigImage = new GameObject("KeyImage");
			GameObject pad = m.controllerConfigImage = new GameObject("PadImage");
			Engine.Frame();
			foreach (Action back in new Action[] { m.KeyConfigAcceptPress, m.KeyConfigBackPress })
			{
				m.OptionsPress();
				m.KeyConfig();
				Assert.True(m.KeyConfigMenu.enabled && !m.OptionsMenu.enabled);
				back();
				Assert.True(!m.KeyConfigMenu.enabled && m.OptionsMenu.enabled);
			}
			// ControllerToggle shows the image passed to it and hides the other; an object that is
			// neither leaves both as they were.
			m.ControllerToggle(pad);
			Assert.True(pad.activeSelf && !keys.activeSelf);
			m.ControllerToggle(keys);
			Assert.True(!pad.activeSelf && keys.activeSelf);
			m.ControllerToggle(new GameObject("Other"));
			Assert.True(!pad.activeSelf && keys.activeSelf);
		}

		[Fact]
		public void RebindKeyClearsDuplicateAndResets()
		{
			PlayerPrefs.SetString("leftMindy", "A");
			PlayerPrefs.SetString("rightMindy", "D");
			KeyMapping keys = MainCamera();
			KeyConfigManager k = KeyConfig();
			Engine.Frame();
			Assert.Equal(("A", "D"), (Shown(k, 0), Shown(k, 1)));
			// Selecting button 0 and typing d binds leftMindy to D. Because rightMindy already
			// held D, it is cleared to None in preferences, on its button and in KeyMapping.
			k.setButtonActive(0);
			Input.Type("d");
			Engine.Frame();
			Assert.Equal(("D", "D", KeyCode.D), (PlayerPrefs.GetString("leftMindy"), Shown(k, 0), keys.leftMindy));
			Assert.Equal(("None", "None", KeyCode.None), (PlayerPrefs.GetString("rightMindy"), Shown(k, 1), keys.rightMindy));
			Engine.Frame();
			(k.defaultButtons[4], k.defaultButtons[5]) = (KeyCode.LeftControl, KeyCode.Alpha1);
			k.setButtonActive(14);
			Engine.Frame();
			for (int i = 0; i < 13; i++)
			{
				string name = k.defaultButtons[i].ToString();
				Assert.Equal((name, name), (PlayerPrefs.GetString(KeyNames[i]), Shown(k, i)));
				Assert.Equal(k.defaultButtons[i], keys.inputManager[i].keyCode);
			}
			// After the reset, typing m for slot 0 collides with slot 12's default M, so
			// toggleCamera is cleared.
			k.setButtonActive(0);
			Input.Type("m");
			Engine.Frame();
			Assert.Equal(("None", KeyCode.None), (Shown(k, 12), keys.toggleCamera));
		}

		[Fact]
		public void NamedKeysAndKeysTypingNoCharacter()
		{
			KeyMapping keys = MainCamera();
			KeyConfigManager k = KeyConfig();
			Engine.Frame();
			var named = new (KeyCode, string)[] { (KeyCode.UpArrow, "UpArrow"), (KeyCode.DownArrow, "DownArrow"), (KeyCode.LeftArrow, "LeftArrow"),
				(KeyCode.RightArrow, "RightArrow"), (KeyCode.LeftShift, "LeftShift"), (KeyCode.RightShift, "RightShift"),
				(KeyCode.LeftControl, "LetfControl"), (KeyCode.RightControl, "RightControl") };
			// Each named key is held for one frame and must be stored as the string paired with
			// it, shown on its button and set in KeyMapping.
			for (int i = 0; i < named.Length; i++)
			{
				k.setButtonActive(i);
				Input.Hold(named[i].Item1);
				Engine.Frame();
				Input.Release(named[i].Item1);
				Assert.Equal((named[i].Item2, named[i].Item2, named[i].Item1), (PlayerPrefs.GetString(KeyNames[i]), Shown(k, i), keys.inputManager[i].keyCode));
			}
			k.setButtonActive(8);
			// Escape binds nothing and leaves the slot's preference absent; the same selection
			// then takes the space typed next, stored as Space for crouchToby.
			Input.Hold(KeyCode.Escape);
			Engine.Frame();
			Assert.False(PlayerPrefs.HasKey(KeyNames[8]));
			Input.Type(" ");
			Engine.Frame();
			Assert.Equal(("Space", KeyCode.Space), (PlayerPrefs.GetString(KeyNames[8]), keys.crouchToby));
			Engine.Frame();
			k.setButtonActive(9);
			// Typing - leaves slot 9 at None both on screen and in KeyMapping.
			Input.Type("-");
			Engine.Frame();
			Assert.Equal(("None", KeyCode.None), (Shown(k, 9), keys.inputManager[9].keyCode));
			Engine.Frame();
			k.setButtonActive(10);
			// A typed digit is shown as the digit itself but binds the Alpha key, here
			// KeyCode.Alpha1.
			Input.Type("1");
			Engine.Frame();
			Assert.Equal(("1", KeyCode.Alpha1), (Shown(k, 10), keys.actionToby));
		}

		[Fact]
		public void CancelPausesAndResumes_LoadsCheckpointOrMenu()
		{
			MainCamera();
			Mindy mindy = Player<Mindy>("Mindy", Vector2.zero);
			GameMenuBehavior g = Add<GameMenuBehavior>("GameMenu");
			g.fadingSpeed = 0.1f;
			g.menu = Add<CanvasGroup>("PauseMenu").gameObject;
			Menu options = PauseMenu("Options", g.transform);
			g.options = options.gameObject;
			g.keyConfigs = PauseMenu("KeyConfigs", g.transform).gameObject;
			Sliders();
			// Mindy's horizontal input is held throughout, so her x changes only while the game
			// runs, which is how the pause is seen.
			Input.Hold("HorizontalMindy");
			Engine.Frame();
			Assert.False(g.menu.activeSelf);
			Input.Hold("Cancel");
			Engine.Frame();
			Vector3 still = mindy.transform.position;
			Engine.Frame();
			Assert.Equal((0f, true), (Time.timeScale, g.menu.activeSelf));
			// With fadingSpeed 0.1 the menu's CanvasGroup alpha reads 0.2 two frames after Cancel
			// was first held.
			Assert.Equal(0.2f, g.menu.GetComponent<CanvasGroup>().alpha, 3);
			g.Options();
			Engine.Frame();
			Assert.True(options.OptionsMenu.enabled && options.GetComponent<CanvasGroup>().alpha > 0);
			Assert.Equal(still, mindy.transform.position);
			// A second Cancel, over two frames, closes the pause menu and its options panel and
			// restores timeScale 1, so Mindy moves again.
			Input.Hold("Cancel");
			Engine.Frames(2);
			Assert.Equal((1f, false, false), (Time.timeScale, g.menu.activeSelf, options.OptionsMenu.enabled));
			Assert.NotEqual(still.x, mindy.transform.position.x);
			// The in-memory save is replaced, so scene 3 can only come from the checkpoint file
			// LoadCheckPoint reads.
			SaveLoadGame.SaveCheckPoint(3, 0);
			SaveLoadGame.savedGame = new SaveData();
			g.LoadCheckPoint();
			Engine.Frame();
			Assert.Equal(3, Scene());
			g.SaveAndQuit();
			Engine.Frame();
			Assert.Equal(0, Scene());
		}

		[Fact]
		public void SavedBrightnessBecomesAmbientLight()
		{
			PlayerPrefs.SetFloat("lightIntensity", 0.3f);
			BrightnessScript b = Add<BrightnessScript>("Brightness");
			b.lightIntensityValue = 0.8f;
			Engine.Frame();
			// lightIntensityValue becomes RenderSettings.ambientIntensity, while the saved
			// lightIntensity 0.3 becomes both lightValue and a grey ambient light of 0.3.
			Assert.Equal((0.8f, Grey(0.3f), 0.3f), (RenderSettings.ambientIntensity, RenderSettings.ambientLight, b.lightValue));
			// SetBrightness changes the ambient light only; the stored preference stays 0.3.
			b.SetBrightness(0.6f);
			Assert.Equal((Grey(0.6f), 0.3f), (RenderSettings.ambientLight, PlayerPrefs.GetFloat("lightIntensity")));
		}

		[Fact]
		public void MissingPreferencesGiveDefaults()
		{
			// Red shows whether anything wrote the ambient light: with no saved brightness it
			// stays red, lightValue falls to 0.5, volumes to 1 and every binding to None.
			RenderSettings.ambientLight = Color.red;
			KeyMapping keys = MainCamera();
			BrightnessScript b = Add<BrightnessScript>("Brightness");
			Engine.Frame();
			Assert.Equal((0.5f, Color.red), (b.lightValue, RenderSettings.ambientLight));
			Assert.Equal((1f, 1f), (AudioManager.soundVolume, AudioManager.maxMusicVolume));
			Assert.All(keys.inputManager, i => Assert.Equal(KeyCode.None, i.keyCode));
		}

		[Fact]
		public void MenuLoadsAfterDelayOrOnEscapeAndCancel()
		{
			Engine.scenes[5] = () => Add<SceneUIBehavior>("UI").timeBeforeLoadMenu = 1;
			Engine.scenes[6] = () => Add<EndSceneUIBehavior>("UI").timeBeforeLoadMenuScene = 1;
			foreach (int s in new[] { 5, 6 })
			{
				Engine.Load(s);
				// With the menu delay set to 1, fifty frames still leave the scene in place and
				// the fifty-first loads the menu, scene 0; scene 5 leaves early on Escape, scene 6
				// on Cancel.
				Engine.Frames(50);
				Assert.Equal(s, Scene());
				Engine.Frame();
				Assert.Equal(0, Scene());
				Engine.Load(s);
				Engine.Frame();
				if (s == 5)
					Input.Hold(KeyCode.Escape);
				else
					Input.Hold("Cancel");
				Engine.Frame();
				Assert.Equal(0, Scene());
			}
		}

		[Fact]
		public void EndSceneObjectsMoveAndTurn()
		{
			MovingObjectEndScene m = Add<MovingObjectEndScene>("Cart", new Vector2(1, 2));
			m.speed = 2;
			m.direction = -1;
			RotateObject r = Add<RotateObject>("Wheel");
			// Three frames move the cart six units, from x 1 to -5 with speed 2 and direction -1,
			// keeping y 2, and turn the wheel to 5.4 degrees.
			Engine.Frames(3);
			Assert.Equal(new Vector3(-5, 2, 0), m.transform.position);
			Assert.Equal(5.4f, r.transform.eulerAngles.z, 2);
		}

		[Fact]
		public void CheckpointWritesSave()
		{
			Checkpoint c = Box("Checkpoint", Vector2.zero, Vector2.one, true).AddComponent<Checkpoint>();
			c.scene = 2;
			c.position = 1;
			// The untagged box overlapping the checkpoint from the start writes no save; the file
			// appears only after the Player-tagged Toby, sent at speed 50 from x -3, reaches the
			// trigger.
			Box("Rock", Vector2.zero, Vector2.one);
			Rigidbody2D body = Box("Toby", new Vector2(-3, 0), Vector2.one, tag: "Player").AddComponent<Rigidbody2D>();
			body.gravityScale = 0;
			body.velocity = new Vector2(50, 0);
			Engine.Frame();
			Assert.False(File.Exists(SavePath));
			Engine.Frames(3);
			Assert.Equal("{\"scene\":2,\"position\":1}", File.ReadAllText(SavePath));
			SaveLoadGame.savedGame = new SaveData();
			SaveLoadGame.Load();
			Assert.Equal((2, 1), (SaveLoadGame.savedGame.scene, SaveLoadGame.savedGame.position));
		}

		[Fact]
		public void MissingEmptyOrMalformedSaveKeepsLoadedOne()
		{
			// Load must keep the current SaveData object when the file is missing, empty or cut
			// off mid-value.
			SaveData kept = SaveLoadGame.savedGame = new SaveData { scene = 4, position = 2 };
			SaveLoadGame.Load();
			Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
			foreach (string text in new[] { "", "{\"scene\":" })
			{
				File.WriteAllText(SavePath, text);
				SaveLoadGame.Load();
				Assert.Same(kept, SaveLoadGame.savedGame);
			}
		}

		[Fact]
		public void PlayersSpawnAtCheckpointAndRespawnWhenOut()
		{
			// The in-memory save is emptied after writing position 1, so the spawner's choice of
			// (5, 2), the second point, comes from the file.
			SaveLoadGame.SaveCheckPoint(1, 1);
			SaveLoadGame.savedGame = new SaveData();
			Spawner(Vector2.zero, new Vector2(5, 2));
			Engine.Frame();
			AtSpawn(new Vector3(5, 2, 0));
			GameObject bubble = new GameObject("Bubble");
			bubble.transform.SetParent(GameObject.Find("Mindy").transform);
			// Mindy at x 10 is still inside but Toby at y -30 is out; both return to the spawn
			// point and Mindy's Bubble child is destroyed.
			GameObject.Find("Mindy").transform.position = new Vector3(10, 0, 0);
			GameObject.Find("Toby").transform.position = new Vector3(0, -30, 0);
			Engine.Frame();
			AtSpawn(new Vector3(5, 2, 0));
			Assert.True(bubble == null);
		}

		[Fact]
		public void SpawnNumberAtStart_RespawnAtLatestCheckpoint()
		{
			SaveLoadGame.SaveCheckPoint(1, 1);
			// SpawnNumber 0 overrides the saved position 1 for the first placement, giving (-5,
			// 1).
			Spawner(new Vector2(-5, 1), new Vector2(5, 2), new Vector2(9, 3)).SpawnNumber = 0;
			Engine.Frame();
			AtSpawn(new Vector3(-5, 1, 0));
			// The newer checkpoint, position 2, is used when Mindy leaves at x 60, so both respawn
			// at (9, 3).
			SaveLoadGame.SaveCheckPoint(1, 2);
			GameObject.Find("Mindy").transform.position = new Vector3(60, 0, 0);
			Engine.Frame();
			AtSpawn(new Vector3(9, 3, 0));
		}

		// The main camera with its music, Mindy and Toby to follow, and the level's music trigger
		MoveCamera MusicCamera(params AudioClip[] songs)
		{
			new GameObject("Mindy");
			new GameObject("Toby");
			// Adding MoveCamera also provides the PlaylistManager read next; its six clips are one
			// to six seconds long so the length lists can be checked.
			MoveCamera cam = MainCamera().gameObject.AddComponent<MoveCamera>();
			cam.firstAudioSource = cam.gameObject.AddComponent<AudioSource>();
			PlaylistManager p = cam.GetComponent<PlaylistManager>();
			p.sound0 = Clip("o0", 1); p.sound1 = Clip("o1", 2); p.sound2 = Clip("o2", 3);
			p.sound0cave = Clip("c0", 4); p.sound1cave = Clip("c1", 5); p.sound2cave = Clip("c2", 6);
			Add<InstantlyMusicTrigger>("Music").songs = new List<AudioClip>(songs);
			return cam;
		}

		[Fact]
		public void LevelSongsPlayInOrder()
		{
			PlayerPrefs.SetFloat("musicVolume", 0.4f);
			AudioClip a = Clip("a", 1), b = Clip("b", 2);
			MoveCamera cam = MusicCamera(a, b);
			PlaylistManager p = cam.GetComponent<PlaylistManager>();
			AudioSource music = cam.firstAudioSource;
			// Clip a, one second long, still plays after 50 frames and b takes over on the next.
			// Clip b, two seconds long, holds for the following 100 frames before the list wraps
			// back to a. Both play at the saved music volume 0.4.
			Engine.Frames(50);
			Assert.Equal((a, 0.4f), (music.clip, music.volume));
			Engine.Frame();
			Assert.Equal((b, 0.4f, true), (music.clip, music.volume, music.isPlaying));
			Engine.Frames(99);
			Assert.Same(b, music.clip);
			Engine.Frame();
			Assert.Same(a, music.clip);
			Assert.Equal(new List<float> { 1, 2, 3 }, p.playlistinfo.songlengthlistOriginal);
			Assert.Equal(new List<float> { 4, 5, 6 }, p.playlistinfo.songlengthlistCave);
		}

		[Fact]
		public void NewMusicStartsOverWithItsOwnList()
		{
			AudioClip a = Clip("a", 1), cave = Clip("cave", 3);
			MoveCamera cam = MusicCamera(a, Clip("b"));
			Engine.Frames(60);
			// ChangeBackgroundMusic starts the new list from its first clip at the given volume,
			// 0.7, instead of continuing the old one.
			cam.ChangeBackgroundMusic(new List<AudioClip> { cave, Clip("c") }, 0.7f);
			Engine.Frames(50);
			Assert.Equal((cave, 0.7f), (cam.firstAudioSource.clip, cam.firstAudioSource.volume));
		}

		[Fact]
		public void SavedVolumesAndSoundEffect()
		{
			PlayerPrefs.SetFloat("soundVolume", 0.3f);
			PlayerPrefs.SetFloat("musicVolume", 0.6f);
			AudioManager audio = Add<AudioManager>("Toby");
			AudioSource source = audio.gameObject.AddComponent<AudioSource>();
			Engine.Frame();
			Assert.Equal((0.3f, 0.6f), (AudioManager.soundVolume, AudioManager.maxMusicVolume));
			AudioClip jump = Clip("jump");
			// PlaySoundEffect sets the clip, uses the third argument as volume and starts playing.
			audio.PlaySoundEffect(source, jump, 0.5f, 0.2f);
			Assert.Equal((jump, 0.5f, true), (source.clip, source.volume, source.isPlaying));
		}

		[Fact]
		public void SameSoundRestartsOnlyAfterX()
		{
			AudioManager audio = Add<AudioManager>("Toby");
			AudioSource source = audio.gameObject.AddComponent<AudioSource>();
			AudioClip a = Clip("a"), b = Clip("b");
			Engine.Frame();
			// With 0.1 as the fourth argument, the same clip three frames later is ignored and the
			// volume stays 1, while a different clip plays at once. Six frames after b started, a
			// repeat restarts it at time 0.
			audio.PlaySoundEffect(source, a, 1, 0.1f);
			Engine.Frames(3);
			audio.PlaySoundEffect(source, a, 0.5f, 0.1f);
			Assert.Equal(1f, source.volume);
			audio.PlaySoundEffect(source, b, 0.8f, 0.1f);
			Assert.Equal((b, 0.8f), (source.clip, source.volume));
			Engine.Frames(6);
			audio.PlaySoundEffect(source, b, 0.5f, 0.1f);
			Assert.Equal((0.5f, 0f), (source.volume, source.time));
			Engine.Frames(60);
			audio.PlaySoundEffect(source, b, 0.9f, 0.1f);
			Assert.Equal((0.9f, true), (source.volume, source.isPlaying));
		}
	}
}
