// A plain stand-in for the Unity engine, which can't run here: only the members that the game's scripts call,
// each doing the simple real thing. Host is the engine's own part: it runs frames and takes the input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly HashSet<Object> pendingDestroy = new HashSet<Object>();
		internal static int? pendingLevel;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		// Seconds each frame lasts (before Time.timeScale).
		public static float FrameTime = 1f / 30f;
		// Builds the scene of a level that Application.LoadLevel loads.
		public static Action<int> LoadLevelHook;
		// The GUI calls of the last frame's OnGUI, the log, the clips played; Application.Quit() sets QuitRequested.
		public static readonly List<GUICall> GUICalls = new List<GUICall>();
		public static readonly List<string> Log = new List<string>();
		public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();
		public static bool QuitRequested;
		// Input for the next frames: the pointer, the left button, touches, and keys pressed once.
		public static Vector3 MousePosition;
		public static bool MouseButton;
		public static readonly List<Touch> Touches = new List<Touch>();
		public static readonly List<KeyCode> KeysPressed = new List<KeyCode>();

		// An object kept out of the scene: no messages, not found; objects parented under it belong to it.
		public static GameObject Prefab(string name)
		{
			return new GameObject(name) { prefab = true };
		}

		public static void Reset()
		{
			foreach(GameObject go in objects.ToList())
				go.DestroyNow();
			components.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			LoadLevelHook = null;
			GUICalls.Clear();
			Log.Clear();
			PlayedClips.Clear();
			QuitRequested = false;
			MousePosition = Vector3.zero;
			MouseButton = false;
			Touches.Clear();
			KeysPressed.Clear();
			Input.Reset();
			Time.time = Time.deltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			Screen.SetResolution(1024, 768, true);
			Application.loadedLevel = 0;
			PlayerPrefs.DeleteAll();
			Random.InitState(0);
		}

		public static void Frames(int count)
		{
			for(int i = 0; i < count; i++)
				Frame();
		}

		public static void Seconds(float seconds)
		{
			Frames(Mathf.Max(1, (int)Math.Ceiling(seconds / FrameTime - 0.001f)));
		}

		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			for(List<Component> fresh; (fresh = Live().Where(c => !c.started).ToList()).Count > 0; )
				foreach(Component c in fresh)
				{
					c.started = true;
					if(Send(c, "Start") is System.Collections.IEnumerator routine)
						((MonoBehaviour)c).StartCoroutine(routine);
				}
			Broadcast("FixedUpdate");
			Rigidbody.Step(Time.deltaTime);
			Broadcast("Update");
			Resume(false);
			Broadcast("LateUpdate");
			GUICalls.Clear();
			Broadcast("OnGUI");
			Resume(true);
			foreach(Object o in pendingDestroy.ToList())
				o.DestroyNow();
			pendingDestroy.Clear();
			components.RemoveAll(c => c.destroyed);
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
			if(pendingLevel.HasValue)
			{
				int level = pendingLevel.Value;
				pendingLevel = null;
				foreach(GameObject go in objects.Where(o => o.transform.parent == null && !o.prefab && !o.keepOnLoad).ToList())
					go.DestroyNow();
				components.RemoveAll(c => c.destroyed);
				Application.loadedLevel = level;
				LoadLevelHook?.Invoke(level);
			}
		}

		// Scripts that get messages: enabled behaviours that woke on active objects in the scene.
		static IEnumerable<Component> Live()
		{
			return components.ToList().Where(c => c is MonoBehaviour b && b.enabled && c.awoken && !c.destroyed && c.gameObject.inScene && c.gameObject.activeInHierarchy);
		}

		static void Broadcast(string message)
		{
			foreach(Component c in Live())
				if(c.started && !c.destroyed)
				{
					GUI.matrix = Matrix4x4.identity;
					Send(c, message);
				}
		}

		static void Resume(bool endOfFrame)
		{
			foreach(Coroutine co in coroutines.ToList())
				if(co.Ready(endOfFrame))
					co.Step();
		}

		// Finds the message on the runtime type first, then on its bases, private or public, as Unity does. A script's
		// exception is logged and the frame goes on, as in Unity.
		internal static object Send(Component target, string message)
		{
			Type type = target.GetType();
			if(!messages.TryGetValue((type, message), out MethodInfo method))
			{
				for(Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				messages[(type, message)] = method;
			}
			try
			{
				return method?.Invoke(target, null);
			}
			catch(TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + type.Name + "." + message);
				return null;
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1024;
		public static int height { get; private set; } = 768;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum KeyCode { Escape }

	public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool s_held, s_down, s_up;
		static Vector3 s_position, s_delta;
		static readonly List<KeyCode> s_keys = new List<KeyCode>();
		static Touch[] s_touches = new Touch[0];

		internal static void Reset()
		{
			s_held = s_down = s_up = false;
			s_position = s_delta = Vector3.zero;
			s_keys.Clear();
			s_touches = new Touch[0];
		}

		// Takes the host's input for the frame that starts.
		internal static void NextFrame()
		{
			s_down = Host.MouseButton && !s_held;
			s_up = !Host.MouseButton && s_held;
			s_held = Host.MouseButton;
			s_delta = Host.MousePosition - s_position;
			s_position = Host.MousePosition;
			s_keys.Clear();
			s_keys.AddRange(Host.KeysPressed);
			Host.KeysPressed.Clear();
			s_touches = Host.Touches.ToArray();
		}

		public static Vector3 mousePosition { get { return s_position; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
		public static int touchCount { get { return s_touches.Length; } }
		public static Touch GetTouch(int index) { return s_touches[index]; }

		// The mouse axes follow the pointer's movement since the last frame, 0.1 a pixel.
		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse X" ? s_delta.x * 0.1f : axisName == "Mouse Y" ? s_delta.y * 0.1f : 0;
		}
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return s_prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return s_prefs.TryGetValue(key, out object v) && v is float f ? f : 0; }
		public static string GetString(string key) { return s_prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { s_prefs[key] = value; }
		public static void SetFloat(string key, float value) { s_prefs[key] = value; }
		public static void SetString(string key, string value) { s_prefs[key] = value; }
		public static void DeleteAll() { s_prefs.Clear(); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate;

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }

		public static void Quit() { Host.QuitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			string line = message == null ? "Null" : message.ToString();
			Host.Log.Add(line);
			Console.WriteLine(line);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawRay(Vector3 from, Vector3 direction) { }
	}
}
