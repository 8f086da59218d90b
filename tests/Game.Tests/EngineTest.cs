using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one after another
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts on a cleared engine, with a data folder of its own, and builds the few objects
	/// it needs as a scene would.
	/// </summary>
	public abstract class EngineTest
	{
		// The preference names of the 13 key bindings, in KeyMapping's order
		protected static readonly string[] KeyNames = {
			"leftMindy", "rightMindy", "crouchMindy", "jumpMindy", "actionMindy", "interactMindy",
			"leftToby", "rightToby", "crouchToby", "jumpToby", "actionToby", "interactToby", "toggleCamera" };

		protected EngineTest()
		{
			Engine.Reset();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
			SaveLoadGame.savedGame = new SaveData();
		}

		// An object with a box collider of that size
		protected static GameObject Box(string name, Vector2 position, Vector2 size, bool trigger = false, string tag = "Untagged")
		{
			GameObject go = new GameObject(name) { tag = tag };
			go.transform.position = position;
			BoxCollider2D box = go.AddComponent<BoxCollider2D>();
			box.size = size;
			box.isTrigger = trigger;
			return go;
		}

		protected static T Add<T>(string name, Vector2 position = default) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.position = position;
			return go.AddComponent<T>();
		}

		protected static AudioClip Clip(string name, float seconds = 1) => AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false);

		// The main camera, with its key bindings
		protected static KeyMapping MainCamera()
		{
			GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
			go.AddComponent<Camera>();
			KeyMapping keys = go.AddComponent<KeyMapping>();
			foreach (string name in KeyNames)
				keys.inputManager.Add(new KeyMapping.InputManager { inputKeyName = name });
			return keys;
		}

		// A player as the level holds it
		protected static T Player<T>(string name, Vector2 position) where T : PlayerClass
		{
			GameObject go = Box(name, position, new Vector2(1, 2), tag: "Player");
			go.AddComponent<SpriteRenderer>();
			T player = go.AddComponent<T>();
			go.GetComponent<CharacterController2D>().collisionMask = ~0;
			dynamic p = player;
			p.animator = go.AddComponent<Animator>();
			p.Audio = go.AddComponent<AudioSource>();
			p.PlayerPassTroughCollider = Box(name + "PassTrough", position, new Vector2(1, 2), true);
			p.maxJumpHeight = 4f;
			p.moveSpeed = 6f;
			p.jumpgoaltimer = 0.5f;
			p.mushroomjumptimergoal = 0.5f;
			p.standingboxsize = new Vector2(1, 2);
			p.crouchboxsize = new Vector2(1, 1);
			p.crouchboxoffset = new Vector2(0, -0.5f);
			p.Bubblegravity = -5f;
			p.bubbleVelocity = new Vector3(0, 3, 0);
			return player;
		}
	}
}
