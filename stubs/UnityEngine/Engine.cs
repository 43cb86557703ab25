// Stand-in for the Unity 4 engine's running of scripts (UnityEngine): the scene, the loop of
// Awake, Start and the frame callbacks, time, input, a simple raycast, the GUI and sound as text.
// Not the engine: no physics, rendering or audio; the host says what touched and what was pressed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Drives the registered scene objects' scripts by reflection. Play runs every Awake and then
	/// the Starts. Each Frame runs pending Starts, steps Time, broadcasts the frame callbacks,
	/// handles hover and timed destroys, redraws OnGUI and clears one-frame input.
	/// </summary>
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static bool playing;
		static List<Component> pendingStart = new List<Component>();
		static List<KeyValuePair<float, Object>> timedDestroys = new List<KeyValuePair<float, Object>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static GameObject hovered;

		// a new empty scene, its time and input at zero
		public static void Reset()
		{
			objects.Clear(); pendingStart.Clear(); timedDestroys.Clear();
			playing = false; hovered = null;
			Time.Reset(); Input.Reset(); Random.Reset(); GUI.Reset();
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		// a prefab lies outside the running scene: no callbacks until instantiated
		public static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			objects.Remove(go);
			foreach (Transform child in go.transform) MakePrefab(child.gameObject);
		}

		// the scene is built: every Awake, then every Start
		public static void Play()
		{
			playing = true;
			foreach (Component c in AllComponents()) { Call(c, "Awake"); pendingStart.Add(c); }
			RunStarts();
		}

		internal static void Awaken(Component c)
		{
			if (!playing || c.gameObject.isPrefab || !objects.Contains(c.gameObject)) return;
			Call(c, "Awake");
			pendingStart.Add(c);
		}

		static void RunStarts()
		{
			List<Component> starting = pendingStart;
			pendingStart = new List<Component>();
			foreach (Component c in starting)
			{
				if (!c) continue;
				if (c is Behaviour && !((Behaviour)c).enabled) { pendingStart.Add(c); continue; }
				Call(c, "Start");
			}
		}

		public static void Frame()
		{
			RunStarts();
			Time.Advance();
			// FixedUpdate runs once per frame here, unlike Unity, which runs it as many times as
			// fixed steps fit into the elapsed time.
			if (Time.timeScale > 0) Broadcast("FixedUpdate");
			Broadcast("Update");
			Broadcast("LateUpdate");
			MouseHover();
			foreach (KeyValuePair<float, Object> d in timedDestroys.ToArray())
				if (Time.time >= d.Key) { timedDestroys.Remove(d); Destroy(d.Value); }
			GUI.Reset();
			Broadcast("OnGUI");
			Input.EndFrame();
		}

		static List<Component> AllComponents()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in objects.ToArray()) all.AddRange(go.components);
			return all;
		}

		static void Broadcast(string method)
		{
			foreach (Component c in AllComponents())
				if (c && c.gameObject && !(c is Behaviour && !((Behaviour)c).enabled)) Call(c, method);
		}

		static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "." + name + "/" + argc;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && (argc < 0 || m.GetParameters().Length == argc)) { found = m; break; }
			methods[key] = found;
			return found;
		}

		public static ParameterInfo[] Parameters(Component c, string method, int argc)
		{
			MethodInfo m = FindMethod(c.GetType(), method, argc);
			return m == null ? null : m.GetParameters();
		}

		// calls a script's method by name, as the engine does; an exception is logged and the frame goes on
		public static bool Call(Component c, string method, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), method, args.Length);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e)
			{
				Exception x = e.InnerException;
				string at = (x.StackTrace ?? "").Split('\n')[0].Trim();
				Console.WriteLine(x.GetType().Name + ": " + x.Message + " (" + c.GetType().Name + "." + method + ") " + at);
			}
			return true;
		}

		public static void CallAll(GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray()) if (c) Call(c, method, args);
		}

		// the host reports that two objects touched: kind is enter, stay or collide
		public static void Touch(string kind, GameObject a, GameObject b, Vector3 normal)
		{
			// a collider that is off touches nothing
			if ((a.collider && !a.collider.enabled) || (b.collider && !b.collider.enabled)) return;
			if (kind == "collide")
			{
				CallAll(a, "OnCollisionEnter", new Collision(b.collider, a.transform.position, normal));
				CallAll(b, "OnCollisionEnter", new Collision(a.collider, a.transform.position, -normal));
				return;
			}
			string method = kind == "enter" ? "OnTriggerEnter" : "OnTriggerStay";
			CallAll(a, method, b.collider);
			CallAll(b, method, a.collider);
		}

		/// <summary>
		/// Only OnMouseEnter is sent here, while Unity also sends OnMouseOver and OnMouseExit.
		/// </summary>
		static void MouseHover()
		{
			Camera cam = Camera.main;
			RaycastHit hit;
			GameObject now = null;
			if (cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit, cam.farClipPlane)) now = hit.collider.gameObject;
			if (now == hovered) return;
			hovered = now;
			if (now) CallAll(now, "OnMouseEnter");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in objects) if (go.name == name) return go;
			return null;
		}

		internal static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in objects)
			{
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}

		/// <summary>
		/// The object goes at once here, unlike Unity, whose Destroy waits until after the current
		/// update loop.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			if (!obj) return;
			Component comp = obj as Component;
			if (comp is Transform) obj = comp.gameObject;
			else if (comp != null) { comp.gameObject.components.Remove(comp); comp.destroyed = true; return; }
			GameObject go = obj as GameObject;
			if (go == null) { obj.destroyed = true; return; }
			foreach (Transform child in go.transform) Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray()) Call(c, "OnDestroy");
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static void DestroyLater(Object obj, float t) { timedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj)); }

		// copies an object with its children, components and serialized fields; references to the
		// original's own parts point at the copy's
		internal static Dictionary<Object, Object> Clone(GameObject src, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (Object o in new List<Object>(map.Values)) if (o is Component) Awaken((Component)o);
			return map;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localScale = src.transform.localScale;
			for (int i = 1; i < src.components.Count; i++) map[src.components[i]] = g.AddRaw(src.components[i].GetType());
			foreach (Transform child in src.transform)
			{
				GameObject c = CloneTree(child.gameObject, map);
				c.transform.parent = g.transform;
				c.transform.localPosition = child.localPosition;
				c.transform.localRotation = child.localRotation;
			}
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic || t.Assembly == typeof(Engine).Assembly || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.IsNotSerialized || typeof(IDictionary).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(ArrayList) || f.FieldType == typeof(UnityScript.Lang.Array)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped)) return mapped;
			Array arr = value as Array;
			if (arr != null)
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
			return value;
		}
	}

	public static class Time
	{
		/// <summary>
		/// The fixed step is 1/60 here, where Unity's default fixed step is 0.02.
		/// </summary>
		public static float fixedDeltaTime = 1f / 60;
		public static float timeScale = 1;
		/// <summary>
		/// Here deltaTime is always fixedDeltaTime times timeScale, while in Unity it follows real
		/// frame time.
		/// </summary>
		public static float deltaTime { get; private set; }
		public static float time { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; realtimeSinceStartup = 0; }
		// one frame: scaled time moves with timeScale, real time by the whole step
		internal static void Advance() { deltaTime = fixedDeltaTime * timeScale; time += deltaTime; realtimeSinceStartup += fixedDeltaTime; }
	}

	/// <summary>
	/// Only these keys exist here, unlike Unity's full KeyCode set.
	/// </summary>
	public enum KeyCode { J, K, M, N, P, JoystickButton0, JoystickButton1, JoystickButton7 }

	// answers what the host holds: axes, keys, the mouse
	public static class Input
	{
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		static bool mouseHeld, mousePressed;
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		/// <summary>
		/// Only button 0 can report a press here, while Unity answers for the other buttons too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mousePressed; }

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void SetKey(KeyCode key, bool down)
		{
			if (down && !held.Contains(key)) pressed.Add(key);
			if (down) held.Add(key); else held.Remove(key);
		}
		public static void SetMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }
		public static void SetMouseButton(bool down) { if (down && !mouseHeld) mousePressed = true; mouseHeld = down; }
		internal static void EndFrame() { pressed.Clear(); mousePressed = false; }
		internal static void Reset() { axes.Clear(); held.Clear(); pressed.Clear(); mouseHeld = mousePressed = false; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is a fixed 1280 by 720 here, unlike Unity, which reports the actual screen or
		/// window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	// seeded, so a run repeats
	public static class Random
	{
		static System.Random rng = new System.Random(0);
		internal static void Reset() { rng = new System.Random(0); }
		public static float value { get { return (float)rng.NextDouble(); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		// editor-only drawing does nothing here
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		/// <summary>
		/// Draws nothing here, while Unity draws gizmos in the editor's scene view.
		/// </summary>
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>
		/// Only records the name and prints a line here, while Unity replaces the scene with the
		/// named level.
		/// </summary>
		public static void LoadLevel(string name) { loadedLevelName = name; Console.WriteLine("level: loading " + name); }
		/// <summary>
		/// Prints a line here instead of ending the program, as Unity's player does.
		/// </summary>
		public static void Quit() { Console.WriteLine("application: quit"); }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray.origin, ray.direction, out hit, distance); }

		// the nearest enabled box collider on the ray, passing over one that holds the ray's start
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			bool found = false;
			Vector3 dir = direction.normalized;
			foreach (GameObject go in Engine.objects)
			{
				Collider c = go.collider;
				if (!c || !c.enabled) continue;
				Transform t = go.transform;
				Quaternion inv = Quaternion.Inverse(t.rotation);
				Vector3 o = inv * (origin - t.position), d = inv * dir;
				Vector3 s = Vector3.Scale(c.size, t.localScale) / 2;
				float[] half = { Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z) }, os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
				float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
				int axis = 0;
				bool inside = true, miss = false;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(os[i]) > half[i]) inside = false;
					if (Math.Abs(ds[i]) < 1e-8f) { if (Math.Abs(os[i]) > half[i]) miss = true; continue; }
					float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
					if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
					if (t1 > tmin) { tmin = t1; axis = i; }
					tmax = Math.Min(tmax, t2);
				}
				if (inside || miss || tmin > tmax || tmin < 0 || tmin > distance || (found && tmin >= hit.distance)) continue;
				float[] n = new float[3];
				n[axis] = ds[axis] > 0 ? -1 : 1;
				hit.distance = tmin;
				hit.point = origin + dir * tmin;
				hit.normal = t.rotation * new Vector3(n[0], n[1], n[2]);
				hit.collider = c;
				found = true;
			}
			return found;
		}
	}

	public struct ContactPoint { public Vector3 point, normal; }

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		public Collision(Collider collider, Vector3 point, Vector3 normal) { this.collider = collider; contacts = new[] { new ContactPoint { point = point, normal = normal.normalized } }; }
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { font = other.font; fontSize = other.fontSize; } }
	}

	// what the last OnGUI pass drew, as text for the host to print
	public static class GUI
	{
		public static Color color = Color.white;
		public static List<string> drawn = new List<string>();
		internal static void Reset() { drawn.Clear(); color = Color.white; }
		static string At(Rect r) { return string.Format(" at ({0:F0}, {1:F0})", r.x, r.y); }
		public static void Label(Rect position, string text) { if (!string.IsNullOrEmpty(text)) drawn.Add("label \"" + text.Replace("\n", "\\n") + "\"" + At(position)); }
		/// <summary>
		/// The style is ignored here, while Unity draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void Box(Rect position, string text, GUIStyle style) { drawn.Add("box \"" + text + "\"" + At(position)); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { drawn.Add("texture " + (image ? image.name : "none") + At(position)); }
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
