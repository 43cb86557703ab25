// Stand-in for Unity 4's object model (UnityEngine): Object, GameObject, Component, Transform,
// and the built-in components the scripts use. Only the members the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name = "";
		internal bool destroyed;

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = Engine.Clone(go, position, rotation);
			return map[original];
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void Destroy(Object obj, float t) { Engine.DestroyLater(obj, t); }
		public static Object[] FindObjectsOfType(Type type) { return Engine.FindObjectsOfType(type); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool isPrefab;
		internal List<Component> components = new List<Component>();
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name)
		{
			this.name = name;
			AddRaw(typeof(Transform));
			Engine.Register(this);
		}

		internal Component AddRaw(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}
		public Component AddComponent(Type t) { Component c = AddRaw(t); Engine.Awaken(c); return c; }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t) { foreach (Component c in components) if (t.IsInstanceOfType(c)) return c; return null; }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c; return null; }
		public Component[] GetComponents(Type t) { return components.FindAll(c => t.IsInstanceOfType(c)).ToArray(); }
		public Component[] GetComponentsInChildren(Type t)
		{
			List<Component> all = new List<Component>(GetComponents(t));
			foreach (Transform child in transform.children) all.AddRange(child.gameObject.GetComponentsInChildren(t));
			return all.ToArray();
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) { return Engine.Find(name); }

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			Collider c = go.AddComponent<Collider>();
			if (type == PrimitiveType.Plane) c.size = new Vector3(10, 0, 10);
			return go;
		}
	}

	public enum PrimitiveType { Plane }

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponentsInChildren(Type t) { return gameObject.GetComponentsInChildren(t); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentT;
		internal List<Transform> children = new List<Transform>();

		// setting the parent keeps the world place; scale is not passed down
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
			}
		}
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * localPosition; }
			set { localPosition = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * (value - parentT.position); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space relativeTo) { position = position + (relativeTo == Space.World ? v : rotation * v); }
		public void Rotate(Vector3 euler) { rotation = rotation * Quaternion.Euler(euler); }

		// Unity 4's old overloads: radians about a world axis, or about a local one
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }
		public void RotateAroundLocal(Vector3 axis, float angle) { rotation = rotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis); }
		// degrees about an axis through a point
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 point, Vector3 worldUp)
		{
			Vector3 d = point - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public class Texture : Object { public Texture(string name) { this.name = name; } }
	public class Font : Object { }
	/// <summary>
	/// Find here always returns a new shader with the asked name. Unity's Shader.Find gives null
	/// for a name it does not know.
	/// </summary>
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; values[prop] = t; }
		public void SetFloat(string prop, float v) { values[prop] = v; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	// a box: size scaled by the object's localScale, about its position
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }
	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public RigidbodyConstraints constraints;
	}

	public enum CameraClearFlags { Depth = 3 }
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		/// <summary>
		/// Both give the whole screen size whatever the camera's viewport. Unity gives the pixel
		/// size of the camera's own viewport rect.
		/// </summary>
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled && go.tag == "MainCamera") return c;
				}
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		// screen pixels and a distance ahead to a world point, by the perspective of this camera
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float halfH = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), halfW = halfH * Screen.width / Screen.height;
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * halfW, (p.y / Screen.height * 2 - 1) * halfH, p.z);
			return transform.position + transform.rotation * local;
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1)) - transform.position); }
	}

	public enum PlayMode { StopAll = 4 }
	public class Animation : Behaviour
	{
		/// <summary>
		/// Only prints a line here; the mode is ignored. Unity plays the named clip and, with
		/// StopAll, stops the others.
		/// </summary>
		public void Play(string animation, PlayMode mode) { Console.WriteLine("animation: " + gameObject.name + " plays " + animation); }
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake = true, isPlaying;
		public float volume = 1, pitch = 1;
		void Awake() { if (playOnAwake && clip) Play(); }
		/// <summary>
		/// Play and PlayOneShot only print a line, with no sound or timing. Play sets isPlaying,
		/// which stays true until Stop. In Unity, isPlaying turns false by itself when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; Console.WriteLine("sound: " + (clip ? clip.name : "nothing") + " plays on " + gameObject.name); }
		public void PlayOneShot(AudioClip c) { Console.WriteLine("sound: " + (c ? c.name : "nothing") + " plays on " + gameObject.name); }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component { }
	public class ParticleSystem : Component { }
	public class TextMesh : Component { public string text = ""; }
	public class GUITexture : Behaviour { }

	// moves its object straight toward destination at its speed while enabled
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		bool hasPath;
		Vector3 target;
		public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }
		/// <summary>
		/// This agent ignores the NavMesh, obstacles and acceleration, moves at a fixed speed, and
		/// snaps onto the target on the last step. Unity's agent follows a path planned on the
		/// baked NavMesh with acceleration and a stopping distance.
		/// </summary>
		void Update()
		{
			if (!hasPath) return;
			Vector3 d = target - transform.position;
			float step = speed * Time.deltaTime;
			transform.position = d.magnitude <= step ? target : transform.position + d.normalized * step;
		}
	}
}
