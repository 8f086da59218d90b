// A plain stand-in for the Unity engine: the keyboard and the pads, held and let go by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306
	}

	/// <summary>
	/// Keys, and buttons and axes by the names of the game's input settings (HorizontalToby,
	/// JumpMindy, Cancel …). "Down" holds only in the frame of the press.
	/// </summary>
	public static class Input
	{
		// What is held: its value and the frame of its press
		static readonly Dictionary<object, (float value, int frame)> held = new Dictionary<object, (float, int)>();
		static string typed = string.Empty;
		static int typedFrame = -1;

		internal static void Clear()
		{
			held.Clear();
			typed = string.Empty;
			typedFrame = -1;
		}

		static bool Down(object input) => held.TryGetValue(input, out var h) && h.frame == Engine.frameCount;

		public static bool GetKey(KeyCode key) => key != KeyCode.None && held.ContainsKey(key);
		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && Down(key);
		public static bool GetButton(string buttonName) => GetAxisRaw(buttonName) != 0;
		public static bool GetButtonDown(string buttonName) => GetButton(buttonName) && Down(buttonName);
		public static float GetAxisRaw(string axisName) => held.TryGetValue(axisName, out var h) ? h.value : 0;

		public static bool anyKeyDown
		{
			get
			{
				if (typedFrame == Engine.frameCount)
					return true;
				foreach (var h in held.Values)
					if (h.frame == Engine.frameCount)
						return true;
				return false;
			}
		}

		// The text typed in this frame
		public static string inputString => typedFrame == Engine.frameCount ? typed : string.Empty;

		// For the host: from the next frame on, a key, or a named button or axis, is held
		public static void Hold(KeyCode key) => held[key] = (1, Engine.frameCount + 1);
		public static void Hold(string name, float value = 1) => held[name] = (value, Engine.frameCount + 1);
		public static void Release(KeyCode key) => held.Remove(key);
		public static void Release(string name) => held.Remove(name);

		// For the host: the text typed in the next frame
		public static void Type(string text)
		{
			typed = text;
			typedFrame = Engine.frameCount + 1;
		}
	}
}
