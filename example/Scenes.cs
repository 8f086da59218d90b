/*
 * Builds each of the game's three scenes in code whenever it is loaded. Register stores one
 * builder per build index in Engine.scenes, and each builder first empties objects and then
 * creates every GameObject through Make. That way objects always holds exactly the current scene's
 * objects, which Program searches when a click passes an object or the dropdown. Components are
 * configured by assigning their fields directly. Sound fields get silent clips of a set length
 * from Clip, either one by one or through Blank.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes as their scene files hold them: the objects the scripts look up and the
/// fields set on them. Art and sound are blank: clips with a length, no sprites.
/// </summary>
static class Scenes
{
	// The objects of the loaded scene, for a click that passes one by name
	public static readonly List<GameObject> objects = new List<GameObject>();

	// The preference names of the 13 key bindings, in KeyMapping's order, and their defaults
	static readonly string[] keyNames = {
		"leftMindy", "rightMindy", "crouchMindy", "jumpMindy", "actionMindy", "interactMindy",
		"leftToby", "rightToby", "crouchToby", "jumpToby", "actionToby", "interactToby", "toggleCamera" };
	/// <summary>
	/// Index i here pairs with keyNames[i], so keyNames[9] "jumpToby" defaults to W.
	/// </summary>
	static readonly KeyCode[] defaultKeys = {
		KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.UpArrow, KeyCode.RightControl, KeyCode.RightShift,
		KeyCode.A, KeyCode.D, KeyCode.S, KeyCode.W, KeyCode.Space, KeyCode.LeftShift, KeyCode.C };

	public static void Register()
	{
		// Register must run before the first Engine.Load, since the builders are looked up by the
		// index that Program passes.
		Engine.scenes[0] = () => Build(MainMenu);
		Engine.scenes[1] = () => Build(Level);
		Engine.scenes[2] = () => Build(End);
	}

	static void Build(System.Action scene)
	{
		// Without this, objects would still hold the previous scene's objects, which is why
		// Program's searches also skip null entries.
		objects.Clear();
		scene();
	}

	/// <summary>
	/// x and y are written to position before the parent is set, so positions are given in world
	/// coordinates, as with DoorHitBox at the door's own (11, 2).
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		go.transform.SetParent(parent);
		objects.Add(go);
		return go;
	}

	/// <summary>
	/// Each call adds another BoxCollider2D, so one object can carry both a solid box and a trigger
	/// box, as Bush does.
	/// </summary>
	static void Box(GameObject go, float width, float height, bool trigger = false)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// Mono audio at 1000 samples per second, so the sample count is the length in milliseconds:
	/// Clip("song0", 60) gives 60000 samples, which is 60 seconds.
	/// </summary>
	static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

	// A blank one-second clip in each clip field
	static T Blank<T>(T component) where T : Component
	{
		// GetFields without flags returns the public fields only, so only public AudioClip fields
		// are filled, each with a one-second clip named after its field.
		foreach (FieldInfo field in component.GetType().GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(component, Clip(field.Name, 1));
		return component;
	}

	static GameObject MainCamera()
	{
		// The MainCamera tag is what lets Camera.main find this camera; the z of -10 overrides the
		// 0 that Make set.
		GameObject go = Make("Main Camera", tag: "MainCamera");
		go.transform.position = new Vector3(0, 0, -10);
		go.AddComponent<Camera>();
		KeyMapping keys = go.AddComponent<KeyMapping>();
		// Adds one entry per binding, in keyNames order, with only its name set.
		foreach (string name in keyNames)
			keys.inputManager.Add(new KeyMapping.InputManager { inputKeyName = name });
		return go;
	}

	static void Options(Transform panel)
	{
		foreach (string name in new[] { "BrightnessSlider", "SoundSlider", "MusicSlider" })
			Make(name, panel).AddComponent<Slider>().value = 1;
		// Program picks the first object in objects that has a Dropdown, and each scene builds
		// only one, here.
		Make("ResolutionDropdown", panel).AddComponent<Dropdown>();
	}

	// The key config image with its 13 buttons, and the controller config image
	static GameObject[] KeyConfig(Transform panel)
	{
		GameObject image = Make("KeyConfigImage", panel);
		KeyConfigManager manager = image.AddComponent<KeyConfigManager>();
		manager.buttons = new List<GameObject>();
		manager.defaultButtons = new List<KeyCode>(defaultKeys);
		// Button i gets keyBindValue i, so its position in manager.buttons matches keyNames[i] and
		// defaultKeys[i].
		for (int i = 0; i < keyNames.Length; i++)
		{
			GameObject button = Make("Button " + keyNames[i], image.transform);
			ChangeButtonScript change = button.AddComponent<ChangeButtonScript>();
			change.keyBindValue = i;
			change.buttonText = button.AddComponent<Text>();
			manager.buttons.Add(button);
		}
		GameObject controller = Make("ControllerConfigImage", panel);
		controller.SetActive(false);
		return new[] { image, controller };
	}

	static Canvas Canvas(string name, Transform parent = null) => Make(name, parent).AddComponent<Canvas>();

	static void MainMenu()
	{
		MainCamera().AddComponent<BrightnessScript>().lightIntensityValue = 1;
		Menu menu = Make("Menu").AddComponent<Menu>();
		menu.BackGroundCanvas = Canvas("BackGroundCanvas");
		menu.StartMenu = Canvas("StartMenu");
		menu.OptionsMenu = Canvas("OptionsMenu");
		menu.KeyConfigMenu = Canvas("KeyConfigMenu");
		menu.CreditsMenu = Canvas("CreditsMenu");
		menu.HelpMenu = Canvas("HelpMenu");
		menu.ExitMenu = Canvas("ExitMenu");
		Options(menu.OptionsMenu.transform);
		GameObject[] images = KeyConfig(menu.KeyConfigMenu.transform);
		menu.keyConfigImage = images[0];
		menu.controllerConfigImage = images[1];
	}

	static void Player<T>(string name) where T : PlayerClass
	{
		GameObject go = Make(name, null, 0, 1, "Player");
		Box(go, 1, 2);
		go.AddComponent<SpriteRenderer>();
		// dynamic lets the fields declared on T be set by name at run time, so a misspelt name
		// fails only when the scene is built.
		dynamic p = Blank(go.AddComponent<T>());
		// No CharacterController2D is added here, so one must already be on go. A mask of ~0 sets
		// every bit, so the rays hit all layers.
		go.GetComponent<CharacterController2D>().collisionMask = ~0;
		p.animator = go.AddComponent<Animator>();
		p.Audio = go.AddComponent<AudioSource>();
		GameObject passTrough = Make(name + "PassTroughCollider", null, 0, 1);
		Box(passTrough, 1, 2, true);
		p.PlayerPassTroughCollider = passTrough;
		p.maxJumpHeight = 4f;
		p.moveSpeed = 6f;
		p.jumpgoaltimer = 0.5f;
		p.mushroomjumptimergoal = 0.5f;
		p.mushRoomJumpMultiplier = 1.5f;
		// Standing spans -1 to 1 around the centre and crouching spans -1 to 0 (height 1, offset
		// -0.5), so the feet stay at the same height.
		p.standingboxsize = new Vector2(1, 2);
		p.crouchboxsize = new Vector2(1, 1);
		p.crouchboxoffset = new Vector2(0, -0.5f);
		p.Bubblegravity = -5f;
		p.bubbleVelocity = new Vector3(0, 3, 0);
		p.soundeffectvolume = 1f;
		p.mushroomjumpsoundvolume = 1f;
		// Each Animation field gets its index as a float, IDLE 0 up to INTERACTIONrope 9. T must
		// declare a public field for each of these names.
		string[] states = { "IDLE", "RUN", "JUMP", "CROUCHIDLE", "CROUCH", "ACTION", "INTERACTION", "INTERACTIONwindmill", "INTERACTIONlever", "INTERACTIONrope" };
		for (int i = 0; i < states.Length; i++)
			typeof(T).GetField("Animation" + states[i]).SetValue(p, (float)i);
	}

	// The pause menu: the menu, options and key config panels, each a pause Menu
	static void PauseMenu()
	{
		GameMenuBehavior game = Make("GameMenu").AddComponent<GameMenuBehavior>();
		game.fadingSpeed = 0.1f;
		Canvas menuCanvas = Canvas("PauseMenu", game.transform);
		Canvas options = Canvas("PauseOptions", menuCanvas.transform);
		Canvas keyConfigs = Canvas("PauseKeyConfig", menuCanvas.transform);
		Options(options.transform);
		GameObject[] images = KeyConfig(keyConfigs.transform);
		// All three panels share the same options panel, key config panel and images, and each is
		// marked as a pause Menu with its own CanvasGroup.
		foreach (Canvas panel in new[] { menuCanvas, options, keyConfigs })
		{
			panel.gameObject.AddComponent<CanvasGroup>();
			Menu menu = panel.gameObject.AddComponent<Menu>();
			menu.isThisPauseMenu = true;
			menu.OptionsMenu = options;
			menu.KeyConfigMenu = keyConfigs;
			menu.keyConfigImage = images[0];
			menu.controllerConfigImage = images[1];
		}
		game.menu = menuCanvas.gameObject;
		game.options = options.gameObject;
		game.keyConfigs = keyConfigs.gameObject;
	}

	static void Level()
	{
		GameObject cam = MainCamera();
		MoveCamera move = cam.AddComponent<MoveCamera>();
		move.offset = new Vector3(0, 2, -10);
		move.cameraZoomInValue = 7.5f;
		move.cameraZoomOutValue = 10;
		move.firstAudioSource = cam.AddComponent<AudioSource>();
		// No PlaylistManager is added here, so one must already be on the camera; Blank fills its
		// clip fields.
		Blank(cam.GetComponent<PlaylistManager>());
		Player<Toby>("Toby");
		Player<Mindy>("Mindy");
		// The floor's top is at y 0 (centre -0.5, height 1), where the players' 2-high boxes at y
		// 1 have their bottoms, so they start on it.
		Box(Make("Floor", null, 0, -0.5f, "Floor"), 100, 1);

		SpawningBehavior spawning = Make("SpawnPoints").AddComponent<SpawningBehavior>();
		spawning.gameBoundary = new Vector2(50, 20);
		// The second spawn point shares the checkpoint's x of 20.
		spawning.spawnList = new List<GameObject> { Make("Spawn0", spawning.transform, 0, 1), Make("Spawn1", spawning.transform, 20, 1) };
		GameObject checkpoint = Make("Checkpoint", null, 20, 2);
		Box(checkpoint, 1, 4, true);
		Checkpoint saved = checkpoint.AddComponent<Checkpoint>();
		saved.scene = 1;
		saved.position = 1;
		Make("MusicTrigger").AddComponent<InstantlyMusicTrigger>().songs = new List<AudioClip> { Clip("song0", 60), Clip("song1", 60) };
		PauseMenu();

		// A bush in the way, with a hit box around it
		GameObject bush = Make("Bush", null, 5, 1, "Bush");
		Box(bush, 1, 2);
		// The trigger box is wider than the solid one, so the bush is touched before it is
		// reached.
		Box(bush, 2, 2, true);
		Bush bushScript = Blank(bush.AddComponent<Bush>());
		bushScript.health = 3;
		bushScript.Audio = bush.AddComponent<AudioSource>();
		bushScript.BushAnimator = bush.AddComponent<Animator>();

		// A door, opened by the lever before it
		GameObject door = Make("Door", null, 11, 2, "Door");
		Box(door, 1, 4);
		door.AddComponent<Animator>();
		Door doorScript = door.AddComponent<Door>();
		doorScript.delayToShow = doorScript.delayToHide = 0.5f;
		doorScript.animationOPEN = 1;
		doorScript.animationCLOSE = 2;
		// The hit box is a child at the door's own position, and its trigger box is 2 wide against
		// the door's solid 1.
		doorScript.interactHitBox = Make("DoorHitBox", door.transform, 11, 2);
		Box(doorScript.interactHitBox, 2, 4, true);
		// The lever stands at x 8, between the bush at 5 and the door at 11, and is tied to the
		// door through targetOfLever.
		GameObject lever = Make("Lever", null, 8, 1, "Lever");
		Box(lever, 1, 2, true);
		Lever leverScript = Blank(lever.AddComponent<Lever>());
		leverScript.targetOfLever = door;
		leverScript.Audio = lever.AddComponent<AudioSource>();
		leverScript.animator = lever.AddComponent<Animator>();
		leverScript.coolDown = 1;
		leverScript.animationDelay = 0.2f;
		leverScript.animationACTIVATE = 1;
	}

	static void End()
	{
		Make("EndSceneUI").AddComponent<EndSceneUIBehavior>().timeBeforeLoadMenuScene = 5;
		MovingObjectEndScene moving = Make("Balloon").AddComponent<MovingObjectEndScene>();
		moving.speed = 0.05f;
		moving.direction = 1;
	}
}
