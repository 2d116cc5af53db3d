// Stand-in for the core of the Unity engine: objects, components, the message lifecycle, the frame
// loop, Time, Input, Application and Debug. Only the members the game's scripts call, each with
// Unity's documented meaning; EngineHost is the host's side (the start and the tests drive it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the parts of Unity's runtime the game's scripts call. Objects read as null once
	/// destroyed, components are found on game objects, and lifecycle messages are called by name
	/// through reflection. Engine holds the shared state: the live game objects and the queues of
	/// pending destroys, invokes and coroutines. Each Frame starts Input's and GUILayout's frame,
	/// then runs Start, fixed steps with FixedUpdate and physics, Update, due invokes, coroutines,
	/// LateUpdate, OnRenderImage and OnGUI, then the queued destroys, and last any level load asked
	/// for during the frame. Serializer fills empty strings, arrays, lists and nested serializable
	/// classes when a component is added, and copies serialized fields when Instantiate clones a
	/// hierarchy.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type[] types;
		public RequireComponent(Type type) { types = new[] { type }; }
		public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
	}

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		internal virtual bool IsDead { get { return destroyed; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.IsDead; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsDead; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				found.AddRange(go.components.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool asset, keep;
		bool _active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Type t = components.FirstOrDefault(c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
			Engine.Attach(this, (Component)Activator.CreateInstance(t, true));
			Engine.objects.Add(this);
			foreach (Type c in components) if (!typeof(Transform).IsAssignableFrom(c)) AddComponent(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get; internal set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && !destroyed && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); } }
		internal bool IsAsset { get { return transform.root.gameObject.asset; } }

		public void SetActive(bool value)
		{
			if (value == _active) return;
			bool was = activeInHierarchy;
			if (!value) { if (was) Engine.Deactivated(this); _active = false; }
			else { _active = true; if (activeInHierarchy) Engine.Activated(this); }
		}
		public bool CompareTag(string tag) { return this.tag == tag; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in rc.types) if (GetComponent(req) == null) AddComponent(req);
			var c = (Component)Activator.CreateInstance(type, true);
			Serializer.FillDefaults(c);
			Engine.Attach(this, c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => {
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return !c.destroyed;
				return false;
			});
		}
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			Collect(found, includeInactive, true);
			return found.ToArray();
		}
		void Collect<T>(List<T> found, bool includeInactive, bool self)
		{
			if (!self && !includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents<T>());
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(found, includeInactive, false);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null && !(c is Object o && !o)) return c;
			}
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Engine.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		static IEnumerable<GameObject> Live { get { return Engine.objects.ToArray().Where(g => g.activeInHierarchy); } }
		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				GameObject top = Live.FirstOrDefault(g => g.transform.parent == null && g.name == parts[0]);
				Transform t = top == null ? null : top.transform.Find(parts[1]);
				return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
			}
			return Live.FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Live.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live.Where(g => g.tag == tag).ToArray(); }
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			// Unlike Unity's CreatePrimitive, this stub adds no MeshFilter and gives every shape
			// but Sphere and Capsule a BoxCollider; Unity also adds a MeshFilter with the shape's
			// mesh, gives a Cylinder a CapsuleCollider and gives a Plane or Quad a MeshCollider.
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule) go.AddComponent<CapsuleCollider>();
			else go.AddComponent<BoxCollider>();
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal override bool IsDead { get { return destroyed || gameObject == null || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public Camera camera { get { return gameObject.camera; } }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		[NonSerialized] internal bool awoken, started;
		[NonSerialized] internal int enabledIn;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (!awoken || !gameObject.activeInHierarchy || destroyed) return;
				Engine.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Pending { owner = this, method = methodName, due = Time.time + time }); }
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { owner = this, routine = routine };
			if (Engine.Step(co)) Engine.coroutines.Add(co);
			return co;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object result = Engine.Invoke(this, methodName, value);
			return result is IEnumerator e ? StartCoroutine(e) : null;
		}
	}

	public class Coroutine { internal MonoBehaviour owner; internal IEnumerator routine; }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			bool now = gameObject.activeInHierarchy;
			if (was && !now) Engine.Deactivated(gameObject);
			if (!was && now) Engine.Activated(gameObject);
		}
		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = (_parent == null ? p : _parent.InverseTransformPoint(p)) - localPosition;
			local = Quaternion.Inverse(localRotation) * local;
			return new Vector3(Div(local.x, localScale.x), Div(local.y, localScale.y), Div(local.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(dir, worldUp);
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float x = (position.x / Screen.width * 2f - 1f) * tan * aspect;
			float y = (position.y / Screen.height * 2f - 1f) * tan;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 in this stub, whereas in Unity width and height follow
		/// the real window or screen; Camera.aspect and ScreenPointToRay are computed from these
		/// values.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		/// <summary>
		/// Setting showCursor has no effect here; in Unity it shows or hides the system cursor.
		/// </summary>
		public static bool showCursor = true;
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Here deltaTime is always 0.02 seconds times timeScale, unlike Unity, which measures each
		/// frame's real duration. Frame adds this amount to the fixed-step accumulator, so at
		/// timeScale 1 with the default fixedDeltaTime each frame runs exactly one FixedUpdate
		/// pass; at timeScale 0.5 it runs one every second frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f * timeScale; } }
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Warnings and errors print exactly like plain messages in this stub, while Unity logs
		/// them with their own warning and error types.
		/// </summary>
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().FullName + ": " + exception.Message + Environment.NewLine + exception.StackTrace);
		}
		/// <summary>
		/// Both DrawRay overloads do nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name)
		{
			if (Engine.inFrame) Engine.pendingLevel = name;
			else Engine.Load(name);
		}
		/// <summary>
		/// Quit only prints and sets EngineHost.QuitRequested for the host to act on; Unity's Quit
		/// closes the running player.
		/// </summary>
		public static void Quit() { Console.WriteLine("Quit"); EngineHost.QuitRequested = true; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Layer names come from this fixed table, unlike Unity, which reads them from the
		/// project's tag and layer settings. A name missing from the table, or an empty one, gives
		/// -1, as Unity does for an unknown name.
		/// </summary>
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Terrain", "Bullet", "Enemy" };
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, Keypad0 = 256, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}

	/// <summary>Fed by the host: what goes down is down for one frame, what is held stays down.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysHeld = new HashSet<KeyCode>();
		internal static HashSet<string> buttonsNext = new HashSet<string>(), buttonsDown = new HashSet<string>();
		internal static HashSet<string> padNext = new HashSet<string>(), padDown = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>(), padAxes = new Dictionary<string, float>();
		public static Vector3 mousePosition { get; internal set; }

		internal static void BeginFrame()
		{
			keysDown = keysNext; keysNext = new HashSet<KeyCode>();
			buttonsDown = buttonsNext; buttonsNext = new HashSet<string>();
			padDown = padNext; padNext = new HashSet<string>();
		}
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetMouseButton(int button) { KeyCode key = KeyCode.Mouse0 + button; return keysDown.Contains(key) || keysHeld.Contains(key); }

		// The gamepad, as the XCI stand-in reads it; names are XboxButton, XboxDPad and XboxAxis members.
		public static bool GetPadButtonDown(string buttonName) { return padDown.Contains(buttonName); }
		public static bool GetPadDPadDown(string direction) { return padDown.Contains("DPad" + direction); }
		public static float GetPadAxis(string axisName) { return padAxes.TryGetValue(axisName, out float v) ? v : 0f; }
	}

	/// <summary>Fills in what Unity's serializer gives a component, and copies serialized fields for Instantiate.</summary>
	static class Serializer
	{
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
				{
					if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized) continue;
					// The engine's own components keep their settings in private fields, all of which Unity serializes.
					if (t.Assembly == typeof(Object).Assembly && t != typeof(Component) && t != typeof(Transform)) { yield return f; continue; }
					if (f.Name.Contains("k__BackingField")) continue;
					if (f.IsPublic || f.GetCustomAttributes(true).Any(a => a is SerializeField || a.GetType().Name == "SaveAttribute" || a.GetType().Name == "SerializeAttribute"))
						yield return f;
				}
		}
		internal static bool IsPlainSerializable(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(All, null, Type.EmptyTypes, null) != null;
		}
		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		internal static void FillDefaults(object target, int depth = 0)
		{
			if (depth > 6) return;
			foreach (FieldInfo f in Fields(target.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(target);
				if (v != null) { if (IsPlainSerializable(t)) FillDefaults(v, depth + 1); continue; }
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(target, Activator.CreateInstance(t));
				else if (IsPlainSerializable(t)) { object o = Activator.CreateInstance(t, true); FillDefaults(o, depth + 1); f.SetValue(target, o); }
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
			{
				object v = Copy(f.GetValue(from), f.FieldType, map, depth);
				if (v != Skip) f.SetValue(to, v);
			}
		}
		static readonly object Skip = new object();
		static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t.IsValueType || v is string) return v;
			if (depth > 6) return Skip;
			if (t.IsArray)
			{
				var src = (Array)v;
				var arr = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) { object e = Copy(src.GetValue(i), t.GetElementType(), map, depth + 1); arr.SetValue(e == Skip ? null : e, i); }
				return arr;
			}
			if (IsList(t))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = Copy(e, t.GetGenericArguments()[0], map, depth + 1); list.Add(c == Skip ? null : c); }
				return list;
			}
			if (IsPlainSerializable(t))
			{
				object copy = Activator.CreateInstance(t, true);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return Skip;
		}
	}

	/// <summary>The engine's side: object lists, messages by name and the frame loop.</summary>
	static class Engine
	{
		internal class Pending { internal MonoBehaviour owner; internal string method; internal float due; }
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static bool inFrame;
		internal static string pendingLevel;
		static float fixedTime;
		static int pass;
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

		internal static void Attach(GameObject go, Component c)
		{
			c.gameObject = go;
			go.components.Add(c);
			if (c is Transform t) go.transform = t;
		}

		static MethodInfo[] Find(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			found = new MethodInfo[0];
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 2).ToArray();
				if (found.Length > 0) break;
			}
			return methods[(type, name)] = found;
		}

		internal static object Invoke(Component c, string name, object arg)
		{
			MethodInfo[] ms = Find(c.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && (arg == null ? !x.GetParameters()[0].ParameterType.IsValueType : x.GetParameters()[0].ParameterType.IsInstanceOfType(arg)))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			// When no method with one matching parameter or with no parameters exists, a
			// two-parameter method runs with both arguments null. OnRenderImage always takes this
			// path here, while Unity passes it the source and destination render textures.
			if (m == null && ms.Length > 0 && ms[0].GetParameters().Length == 2) return Run(c, ms[0], new object[2]);
			if (m == null) return null;
			return Run(c, m, m.GetParameters().Length == 1 ? new[] { arg } : null);
		}

		static object Run(Component c, MethodInfo m, object[] args)
		{
			try { return m.Invoke(c, args); }
			catch (TargetInvocationException e) { Report(e.InnerException); return null; }
		}

		internal static bool Call(Component c, string name, object arg)
		{
			if (name == "OnEnable") ((Behaviour)c).enabledIn = pass;
			if (!(c is MonoBehaviour) || Find(c.GetType(), name).Length == 0) return false;
			Invoke(c, name, arg);
			return true;
		}

		internal static void Report(Exception e)
		{
			EngineHost.Errors.Add(e);
			Debug.LogException(e);
		}

		internal static void Wake(Component c)
		{
			if (!(c is Behaviour b) || b.awoken || c.IsDead) return;
			b.awoken = true;
			Call(c, "Awake", null);
			if (b.enabled && c.gameObject.activeInHierarchy && !c.IsDead) Call(c, "OnEnable", null);
		}

		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
		}

		internal static void Activated(GameObject go)
		{
			foreach (GameObject g in Tree(go).ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is Behaviour b) || c.destroyed) continue;
					if (!b.awoken) Wake(c);
					else if (b.enabled) Call(c, "OnEnable", null);
				}
			}
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (GameObject g in Tree(go).ToArray())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.components.ToArray())
					if (c is Behaviour b && b.awoken && b.enabled && !c.destroyed) Call(c, "OnDisable", null);
				coroutines.RemoveAll(co => co.owner.gameObject == g);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.IsDead) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivated(go);
				foreach (GameObject g in Tree(go).ToArray())
				{
					foreach (Component c in g.components.ToArray())
						if (c is Behaviour b && b.awoken) Call(c, "OnDestroy", null);
					foreach (Component c in g.components) c.destroyed = true;
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is Behaviour b && b.awoken)
				{
					if (b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
					Call(c, "OnDestroy", null);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) Serializer.CopyFields(c, pair.Value, map);
			if (copy.activeInHierarchy) Activated(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, source.transform.GetType());
			go.tag = source.tag; go.layer = source.layer;
			if (!source.activeSelf) go.SetActive(false);
			map[source] = go; map[source.transform] = go.transform;
			Serializer.CopyFields(source.transform, go.transform, map);
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			if (parent != null) { go.transform._parent = parent; parent.children.Add(go.transform); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// A behaviour enabled or activated during a pass is first called in the next one, as in Unity.
		static void ForEachBehaviour(Action<MonoBehaviour> action)
		{
			int now = ++pass;
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.awoken && b.enabled && !c.IsDead && go.activeInHierarchy && b.enabledIn != now) action(b);
			}
		}

		internal static bool Step(Coroutine co)
		{
			if (co.owner.IsDead) return false;
			try
			{
				// The value the routine yields is never read, so every yield resumes on the next
				// frame's coroutine pass. Unity instead waits as the yielded instruction says, for
				// example for WaitForSeconds or a nested coroutine.
				if (!co.routine.MoveNext()) return false;
				return true;
			}
			catch (Exception e) { Report(e); return false; }
		}

		internal static void Frame()
		{
			inFrame = true;
			Input.BeginFrame();
			GUILayout.BeginFrame();
			ForEachBehaviour(b => { if (!b.started) { b.started = true; Call(b, "Start", null); } });
			fixedTime += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				ForEachBehaviour(b => { if (b.started) Call(b, "FixedUpdate", null); });
				try { Physics.Simulate(Time.fixedDeltaTime); } catch (Exception e) { Report(e); }
			}
			ForEachBehaviour(b => { if (b.started) Call(b, "Update", null); });
			// Time.time advances only after Update, so Start, FixedUpdate and Update read the
			// value the previous frame left. That value is 0 in the first frame after
			// EngineHost.Reset. Unity sets Time.time at the start of each frame.
			Time.time += Time.deltaTime;
			foreach (Pending p in invokes.ToArray())
			{
				if (p.due > Time.time + 1e-5f || !invokes.Contains(p)) continue;
				invokes.Remove(p);
				if (!p.owner.IsDead) Invoke(p.owner, p.method, null);
			}
			foreach (Coroutine co in coroutines.ToArray())
				if (coroutines.Contains(co) && !Step(co)) coroutines.Remove(co);
			ForEachBehaviour(b => { if (b.started) Call(b, "LateUpdate", null); });
			ForEachBehaviour(b => { if (b.started && b.GetComponent<Camera>() is Camera cam && cam.enabled) Call(b, "OnRenderImage", null); });
			// OnGUI is called once per frame here, with no GUI event behind it; Unity calls it
			// once per GUI event, so at least for layout and for repaint in each frame.
			ForEachBehaviour(b => Call(b, "OnGUI", null));
			while (destroyQueue.Count > 0)
			{
				Object[] queue = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in queue) DestroyNow(o);
			}
			inFrame = false;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		internal static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep && !go.IsDead) DestroyNow(go);
			invokes.RemoveAll(p => p.owner.IsDead);
			Application.loadedLevelName = name;
			Console.WriteLine("Loaded " + name);
			EngineHost.SceneBuilder?.Invoke(name);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: it builds scenes when asked, runs frames and feeds input.
	/// </summary>
	public static class EngineHost
	{
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void RunFrames(int count) { for (int i = 0; i < count; i++) Engine.Frame(); }
		public static void LoadLevel(string name) { Application.LoadLevel(name); }

		/// <summary>Makes a new root object an asset (a prefab): it gets no messages and no Find sees it.</summary>
		public static GameObject Prefab(string name)
		{
			var go = new GameObject(name);
			go.asset = true;
			return go;
		}

		public static void Key(KeyCode key) { Input.keysNext.Add(key); }
		public static void Hold(KeyCode key) { Input.keysHeld.Add(key); }
		public static void Release(KeyCode key) { Input.keysHeld.Remove(key); }
		public static void Button(string name) { Input.buttonsNext.Add(name); }
		public static void Axis(string name, float value) { Input.axes[name] = value; }
		public static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0f); }
		public static void Pad(string button) { Input.padNext.Add(button); }
		public static void DPad(string direction) { Input.padNext.Add("DPad" + direction); }
		public static void PadAxis(string axis, float value) { Input.padAxes[axis] = value; }
		public static void Click(string label) { GUILayout.EngineClick(label); }

		/// <summary>Every object, kept ones too, is destroyed; time and input start again.</summary>
		public static void Reset()
		{
			foreach (GameObject go in Engine.objects.ToArray()) if (go.transform.parent == null) Engine.DestroyNow(go);
			Engine.destroyQueue.Clear(); Engine.invokes.Clear(); Engine.coroutines.Clear();
			Engine.pendingLevel = null;
			Input.keysHeld.Clear(); Input.axes.Clear(); Input.padAxes.Clear(); Input.mousePosition = Vector3.zero;
			Input.BeginFrame(); Input.BeginFrame();
			Time.timeScale = 1f; Time.time = 0f;
			Random.Reseed();
			Errors.Clear(); QuitRequested = false;
		}

		/// <summary>All scene objects, inactive ones too (for the host's show command).</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return Engine.objects.Where(g => !g.IsAsset); } }
	}
}
