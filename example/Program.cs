using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads scene 0 (or the scene given as argument), then runs the commands
/// of the standard input, one a line, each for at least one frame, and prints the status after it.
/// </summary>
static class Program
{
	static void Main(string[] args)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		bool quit = false;
		Application.quitting += () => quit = true;
		Scenes.Register();
		Engine.Load(args.Length > 0 ? int.Parse(args[0]) : 0);
		Engine.Frame();
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
		{
			line = line.TrimStart().TrimEnd('\r');
			int space = line.IndexOf(' ');
			string command = space < 0 ? line.Trim() : line.Substring(0, space);
			string rest = space < 0 ? string.Empty : line.Substring(space + 1);
			string[] a = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int frames = 1;
			try
			{
				switch (command)
				{
					case "": continue;
					case "hold": Hold(a[0], a.Length > 1 ? float.Parse(a[1]) : 1); break;
					case "release": Hold(a[0], 0, false); break;
					case "press": Hold(a[0], 1); Engine.Frame(); Hold(a[0], 0, false); frames = 0; break;
					case "type": Input.Type(rest); break;
					case "click": Click(a[0], a.Length > 1 ? a[1] : null); break;
					case "wait": frames = Math.Max(1, int.Parse(a[0])); break;
					default: throw new ArgumentException("unknown command: " + line);
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e.Message);
				if (!(e is TargetInvocationException))
					continue;
			}
			Engine.Frames(frames);
			Console.WriteLine(Status());
		}
	}

	// Holds or lets go a key by its KeyCode name, else a named button or axis
	static void Hold(string name, float value, bool hold = true)
	{
		bool isKey = Enum.TryParse(name, out KeyCode key);
		if (hold && isKey)
			Input.Hold(key);
		else if (hold)
			Input.Hold(name, value);
		else if (isKey)
			Input.Release(key);
		else
			Input.Release(name);
	}

	// What a UI button's event does: calls the method on the first active component of the type
	static void Click(string target, string arg)
	{
		string[] parts = target.Split('.');
		Type type = typeof(Menu).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
		Component component = (Component)UnityEngine.Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + parts[0]);
		MethodInfo method = Array.Find(type.GetMethods(), m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1))
			?? throw new ArgumentException("no method " + target);
		method.Invoke(component, arg == null ? null : new[] { Argument(method.GetParameters()[0].ParameterType, arg) });
	}

	// An object of the scene by name, an item chosen on the scene's dropdown, or a number
	static object Argument(Type type, string arg)
	{
		if (type == typeof(GameObject))
			return Scenes.objects.Find(go => go != null && go.name == arg);
		if (type == typeof(Dropdown))
		{
			Dropdown dropdown = Scenes.objects.Find(go => go != null && go.GetComponent<Dropdown>() != null).GetComponent<Dropdown>();
			dropdown.value = int.Parse(arg);
			return dropdown;
		}
		return Convert.ChangeType(arg, type);
	}

	// The scene, the players' positions, the camera's target and the time scale
	static string Status()
	{
		MoveCamera cam = (MoveCamera)UnityEngine.Object.FindObjectOfType(typeof(MoveCamera));
		string target = cam != null && !string.IsNullOrEmpty(cam.focustarget) ? cam.focustarget : "-";
		return "scene " + SceneManager.GetActiveScene().buildIndex + " | Toby " + Position("Toby") + " | Mindy " + Position("Mindy")
			+ " | camera " + target + " | timeScale " + Time.timeScale;
	}

	static string Position(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null ? "-" : string.Format("({0:0.00}, {1:0.00})", go.transform.position.x, go.transform.position.y);
	}
}
