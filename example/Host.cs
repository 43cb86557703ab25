// The start: the host program's part that Unity plays. It builds a scene, then takes typed
// commands, one a line, for input, touches and frames, and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Reads standard input to its end and hands each line to Run, which splits it into words and
/// dispatches on the first. Scene builds and plays a scene, and the other commands need its
/// objects. Input commands set the Input state that the next frames read, and frames steps
/// Engine.Frame. Send and get reach scripts by reflection.
/// </summary>
public static class Host
{
	public static void Main()
	{
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line)
	{
		line = line.Trim();
		// Blank lines and lines starting with # are skipped, so a command file can carry notes.
		if (line == "" || line.StartsWith("#")) return;
		List<string> a = new List<string>();
		// A quoted run becomes one word without its quotes, and the rest splits on whitespace:
		// send Player f "a b" c gives send, Player, f, a b and c.
		foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")) a.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
		// Missing words fail here too, as index errors from a[1] and the like. A
		// TargetInvocationException, which comes from Get reading a property, is unwrapped so the
		// script's own message prints.
		try { Command(a); }
		catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
	}

	static void Command(List<string> a)
	{
		switch (a[0])
		{
			case "scene": Scenes.Build(a[1]); Engine.Play(); Console.WriteLine("scene " + a[1] + " started"); break;
			case "axis": Input.SetAxis(a[1], Number(a[2])); break;
			case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1]), Down(a[2])); break;
			case "mouse":
				Input.SetMouse(Number(a[1]), Number(a[2]));
				if (a.Count > 3) Input.SetMouseButton(Down(a[3]));
				break;
			// The count is read once, and zero or a negative count runs no frame.
			case "frames": for (int i = int.Parse(a[1]); i > 0; i--) Engine.Frame(); break;
			case "enter":
			case "stay":
			case "collide":
				GameObject first = Need(a[1]);
				Vector3 normal = a[0] == "collide" ? new Vector3(Number(a[3]), Number(a[4]), Number(a[5])) : Vector3.zero;
				// Every object with the second name touches the first, one after another. The list
				// is copied first because callbacks may create or destroy objects.
				bool any = false;
				foreach (GameObject other in Engine.objects.ToArray())
					if (other.name == a[2]) { any = true; Engine.Touch(a[0], first, other, normal); }
				if (!any) throw new ArgumentException("no object named " + a[2]);
				break;
			case "send": Send(Need(a[1]), a[2], a.GetRange(3, a.Count - 3)); break;
			case "get": Console.WriteLine(a[1] + " " + a[2] + " = " + Show(Get(Need(a[1]), a[2]))); break;
			case "show":
				foreach (string drawn in GUI.drawn) Console.WriteLine("gui: " + drawn);
				Console.WriteLine("level: " + Application.loadedLevelName);
				break;
			default: throw new ArgumentException("unknown command " + a[0] + " (scene, axis, key, mouse, frames, enter, stay, collide, send, get, show)");
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static bool Down(string s) { if (s != "down" && s != "up") throw new ArgumentException("say down or up"); return s == "down"; }

	static GameObject Need(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) throw new ArgumentException("no object named " + name);
		return go;
	}

	// calls METHOD on each of the object's scripts that has it, the arguments read as its parameters
	static void Send(GameObject go, string method, List<string> args)
	{
		bool any = false;
		foreach (Component c in go.GetComponents(typeof(Component)))
		{
			// A method counts here only when it has exactly as many parameters as the words given.
			ParameterInfo[] ps = Engine.Parameters(c, method, args.Count);
			if (ps == null) continue;
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type t = ps[i].ParameterType;
				// Each word converts to its parameter's type with invariant culture: send Player
				// givePlayerScore 2.5 passes the float 2.5 to EffectComponent.givePlayerScore.
				values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
			}
			any = true;
			Engine.Call(c, method, values);
		}
		if (!any) throw new ArgumentException(go.name + " has no script with " + method + " taking " + args.Count + " arguments");
	}

	// TYPE.MEMBER[.MEMBER...]: a field or property of the object's component TYPE
	public static object Get(GameObject go, string path)
	{
		string[] parts = path.Split('.');
		object value = go.GetComponent(parts[0]);
		if (value == null) throw new ArgumentException(go.name + " has no component " + parts[0]);
		for (int i = 1; i < parts.Length; i++)
		{
			Type t = value.GetType();
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
			FieldInfo f = t.GetField(parts[i], flags);
			PropertyInfo p = f == null ? t.GetProperty(parts[i], flags) : null;
			if (f == null && p == null) throw new ArgumentException(t.Name + " has no member " + parts[i]);
			value = f != null ? f.GetValue(value) : p.GetValue(value, null);
			// A null along the path ends the walk and prints null, instead of failing on the next
			// name.
			if (value == null) break;
		}
		return value;
	}

	static string Show(object value)
	{
		if (value == null) return "null";
		// Floats print with at most three decimals, so 1.23456 prints as 1.235 and 2 prints as 2.
		if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
		if (value is Array)
		{
			List<string> items = new List<string>();
			foreach (object item in (Array)value) items.Add(Show(item));
			return "[" + string.Join(", ", items) + "]";
		}
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
