// A plain stand-in for the Unity engine: components with no engine behind them (no rendering, no
// sound output). They keep what they are given, for the scripts and the host to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);

		/// <summary>
		/// Draws nothing in this stub, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class AnimationClip : Object { }

	public struct AnimatorStateInfo
	{
		internal string state;

		public bool IsName(string name) => state == name;
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		string state;

		public void SetInteger(string name, int value) => integers[name] = value;
		public int GetInteger(string name) => integers.TryGetValue(name, out int value) ? value : 0;
		public void SetFloat(string name, float value) => floats[name] = value;
		public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
		public void Play(string stateName) => state = stateName;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
	}

	// A clip is only a name and a length
	public class AudioClip : Object
	{
		int samples, frequency;

		public float length => (float)samples / frequency;

		/// <summary>
		/// channels and stream are ignored in this stub.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
	}

	// Plays for the clip's length, in game time
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		bool playing;
		float startTime;

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() => playing = false;

		// Seconds since Play
		public float time => isPlaying ? Time.time - startTime : 0;

		public bool isPlaying => playing && clip != null && Time.time - startTime < clip.length;
	}

	public class Renderer : Component
	{
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public bool flipX;
	}

	public class MeshRenderer : Renderer { }

	// Its getters give copies, as the engine's do
	public class Mesh : Object
	{
		Vector3[] meshVertices = new Vector3[0];
		Vector3[] meshNormals = new Vector3[0];
		int[] meshTriangles = new int[0];

		public Vector3[] vertices { get => (Vector3[])meshVertices.Clone(); set => meshVertices = (Vector3[])value.Clone(); }
		public Vector3[] normals { get => (Vector3[])meshNormals.Clone(); set => meshNormals = (Vector3[])value.Clone(); }
		public int[] triangles { get => (int[])meshTriangles.Clone(); set => meshTriangles = (int[])value.Clone(); }

		public void Clear()
		{
			meshVertices = new Vector3[0];
			meshNormals = new Vector3[0];
			meshTriangles = new int[0];
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public static class RenderSettings
	{
		public static float ambientIntensity = 1;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		// The enabled camera tagged MainCamera
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() is Camera camera && camera.enabled)
						return camera;
				return null;
			}
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static bool fullScreen = true;
		/// <summary>
		/// Fixed at 1920x1080 in this stub, while Unity reports the display's current mode.
		/// </summary>
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080 };
		public static int width = 1920;
		public static int height = 1080;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		float groupAlpha = 1;

		// Held within 0..1
		public float alpha { get => groupAlpha; set => groupAlpha = Mathf.Clamp01(value); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Slider : Component
	{
		float sliderValue;

		// Held within 0..1
		public float value { get => sliderValue; set => sliderValue = Mathf.Clamp01(value); }
	}

	public class Dropdown : Component
	{
		/// <summary>
		/// A plain field in this stub, so any int is kept and nothing is notified. Unity clamps the
		/// value to the option range and raises onValueChanged.
		/// </summary>
		public int value;
	}
}
