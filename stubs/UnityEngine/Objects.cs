// Part of the stand-in for the Unity engine (see Engine.cs): objects, components, transforms, coroutines, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model: objects register with Host when built, Wake sends Awake once
	/// per component of an active object outside a prefab, Instantiate clones a hierarchy through
	/// Cloner before copying fields, and coroutines run to their first yield at once and record
	/// what Ready waits for.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class ExecuteInEditMode : Attribute { }

	public enum Space { World, Self }

	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		// A destroyed object compares equal to null, as in Unity.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Cloner.CloneHierarchy(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.localPosition = position ?? source.transform.position;
			clone.transform.localRotation = rotation ?? source.transform.rotation;
			foreach(KeyValuePair<Object, Object> pair in map.ToList())
				if(pair.Key is Component from && !(from is Transform))
					Cloner.CopyFields(from, pair.Value, map);
			clone.Wake();
			return map[original];
		}

		public static void Destroy(Object obj)
		{
			if(obj != null)
				Host.pendingDestroy.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if(go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		internal virtual void DestroyNow() { destroyed = true; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab, keepOnLoad;
		bool m_active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Host.objects.Add(this);
			Attach(new Transform());
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		internal bool inScene { get { return !destroyed && !transform.root.gameObject.prefab; } }

		public void SetActive(bool value)
		{
			// Activating only sends pending Awake calls; Unity also sends OnEnable on activation
			// and OnDisable on deactivation, which this stub never sends.
			m_active = value;
			if(value)
				Wake();
		}

		// Awake runs once for each component of an active object in the scene.
		internal void Wake()
		{
			if(!inScene || !activeInHierarchy)
				return;
			foreach(Component c in components.ToList())
				if(!c.awoken)
				{
					c.awoken = true;
					Host.Send(c, "Awake");
				}
			foreach(Transform child in transform.children.ToList())
				child.gameObject.Wake();
		}

		internal Component Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			Host.components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Attach((Component)Activator.CreateInstance(type, true));
			Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive) where T : Component
		{
			if(!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(components.OfType<T>().Where(c => !c.destroyed));
			foreach(Transform child in transform.children)
				child.gameObject.Collect(found, includeInactive);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		// A name, a path "A/B" below any object, or "/A/B" from a root; active objects only.
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] path = name.TrimStart('/').Split('/');
			foreach(GameObject go in Host.objects)
			{
				if(!go.inScene || !go.activeInHierarchy || go.name != path[0] || (fromRoot && go.transform.parent != null))
					continue;
				Transform found = go.transform;
				for(int i = 1; i < path.Length && found != null; i++)
					found = found.FindChild(path[i]);
				if(found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}

		internal override void DestroyNow()
		{
			foreach(Transform child in transform.children.ToList())
				child.gameObject.DestroyNow();
			foreach(Component c in components)
				c.destroyed = true;
			if(transform.parent != null)
				transform.parent.children.Remove(transform);
			destroyed = true;
			Host.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool awoken, started;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }

		public Renderer renderer { get { return m_gameObject.renderer; } }
		public Rigidbody rigidbody { get { return m_gameObject.rigidbody; } }
		public Collider collider { get { return m_gameObject.collider; } }
		public Camera camera { get { return m_gameObject.camera; } }
		public GUIText guiText { get { return m_gameObject.guiText; } }
		public GUITexture guiTexture { get { return m_gameObject.guiTexture; } }

		internal override void DestroyNow()
		{
			destroyed = true;
			m_gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field here, so toggling it sends no OnEnable or OnDisable, unlike Unity's
		/// property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = this };
			Host.coroutines.Add(co);
			co.Step();
			return co;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public class WaitForEndOfFrame : YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done, atEndOfFrame;
		internal int waitFrame;
		internal float resumeAt;
		internal Coroutine waitFor;

		// Runs the routine to its next yield and notes what it waits for.
		internal void Step()
		{
			if(done || (done = !routine.MoveNext()))
				return;
			object wait = routine.Current;
			waitFrame = Time.frameCount;
			resumeAt = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
			atEndOfFrame = wait is WaitForEndOfFrame;
			waitFor = wait as Coroutine;
		}

		internal bool Ready(bool endOfFrame)
		{
			// An inactive owner only holds the coroutine here, and it resumes once the object is
			// active again; in Unity, deactivating the GameObject stops its coroutines for good.
			if(done || owner.destroyed || !owner.gameObject.activeInHierarchy || endOfFrame != atEndOfFrame)
				return false;
			if(atEndOfFrame)
				return true;
			return Time.frameCount > waitFrame && Time.time >= resumeAt && (waitFor == null || waitFor.done);
		}
	}

	public class Transform : Component
	{
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if(m_parent != null)
					m_parent.children.Remove(this);
				m_parent = value;
				if(value != null)
					value.children.Add(this);
				// Only world position and rotation are restored; Unity's parent setter also keeps
				// the world scale by changing localScale, which this stub leaves as it was.
				position = p;
				rotation = r;
				gameObject.Wake();
			}
		}

		public Transform root { get { return m_parent == null ? this : m_parent.root; } }

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
			return m_parent == null ? local : m_parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(localRotation) * ((m_parent == null ? point : m_parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		public void Translate(float x, float y, float z, Space relativeTo)
		{
			Vector3 move = new Vector3(x, y, z);
			position += relativeTo == Space.World ? move : TransformDirection(move);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			if(worldPosition != position)
				rotation = Quaternion.LookRotation(worldPosition - position);
		}

		// A child's name, or a path "A/B" below this transform; inactive children too.
		public Transform FindChild(string name)
		{
			Transform found = this;
			foreach(string part in name.Split('/'))
			{
				found = found.children.FirstOrDefault(t => t.name == part);
				if(found == null)
					return null;
			}
			return found;
		}
	}

	// Instantiate's copy: public fields of scripts, the state of the engine's own components;
	// arrays and [Serializable] class instances deeply, references into the copied hierarchy pointing to the copy.
	static class Cloner
	{
		internal static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			clone.SetActive(source.activeSelf);
			if(parent != null)
			{
				clone.transform.m_parent = parent;
				parent.children.Add(clone.transform);
			}
			clone.transform.localPosition = source.transform.localPosition;
			clone.transform.localRotation = source.transform.localRotation;
			clone.transform.localScale = source.transform.localScale;
			map[source] = clone;
			map[source.transform] = clone.transform;
			foreach(Component c in source.components.Skip(1))
				map[c] = clone.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach(Transform child in source.transform.children)
				CloneHierarchy(child.gameObject, clone.transform, map);
			return clone;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for(Type t = from.GetType(); t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Assembly == typeof(Object).Assembly;
					// Unlike Unity, private [SerializeField] fields of scripts are not copied
					// here, and public [NonSerialized] ones are.
					if(f.IsInitOnly || (!engine && !f.IsPublic))
						continue;
					f.SetValue(to, engine ? Remap(f.GetValue(from), map) : Copy(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			return value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value;
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			if(value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for(int i = 0; i < array.Length; i++)
					copy.SetValue(Copy(array.GetValue(i), map), i);
				return copy;
			}
			if(value != null && !(value is Object) && !value.GetType().IsValueType && Attribute.IsDefined(value.GetType(), typeof(SerializableAttribute)) && !(value is string))
			{
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return Remap(value, map);
		}
	}
}
