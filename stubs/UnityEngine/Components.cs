// Part of the stand-in for the Unity engine (see Engine.cs): GUI, textures, cameras, audio, rigidbodies, colliders, casts.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	// A blank placeholder: the stand-in draws nothing.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object { }

	public class PhysicMaterial : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// Only records the clip in Host.PlayedClips, ignoring position and volume, and nothing
			// is heard; Unity creates a temporary audio source at the position and plays the clip
			// there at that volume.
			Host.PlayedClips.Add(clip);
		}
	}

	[Serializable]
	public class GUIStyle
	{
		public int fontSize;
	}

	// One recorded GUI call: what was drawn, where, with which texture or text, under which GUI matrix.
	public struct GUICall
	{
		public string what;
		public Rect rect;
		public Texture texture;
		public string text;
		public Matrix4x4 matrix;
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;

		// The pointer in GUI coordinates, which start at the top left.
		static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

		static void Record(string what, Rect position, Texture texture, string text)
		{
			Host.GUICalls.Add(new GUICall { what = what, rect = position, texture = texture, text = text, matrix = matrix });
		}

		public static void DrawTexture(Rect position, Texture image) { Record("DrawTexture", position, image, null); }

		/// <summary>
		/// Only records the call and ignores the style, including its fontSize; Unity draws the
		/// text with that style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, null, text); }

		// True on the release of a click inside the button.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Record("Button", position, null, text);
			// The hit test uses the raw pointer, not mapped through GUI.matrix, and needs only a
			// release inside the rect; Unity maps the mouse through GUI.matrix and also needs the
			// press to have started on the button.
			return Input.GetMouseButtonUp(0) && position.Contains(Pointer);
		}

		// While the button is held over the slider, its value follows the pointer.
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			if(Input.GetMouseButton(0) && position.Contains(Pointer))
				value = leftValue + Mathf.Clamp01((Pointer.x - position.x) / position.width) * (rightValue - leftValue);
			Record("HorizontalSlider", position, null, value.ToString());
			return value;
		}
	}

	public enum EventType { Repaint }

	// The event that OnGUI runs for: the stand-in calls OnGUI once a frame, for the repaint.
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	// Placed by its transform's position in viewport units (0..1) plus pixelInset in pixels.
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
	}

	// A perspective projection from the camera's transform into its viewport rect.
	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float fieldOfView = 60;

		Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		float TanHalf { get { return Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		// The view direction of a screen point, scaled to depth 1.
		Vector3 ViewDirection(Vector3 screen)
		{
			Rect px = PixelRect;
			float ndcX = (screen.x - px.x) / px.width * 2 - 1;
			float ndcY = (screen.y - px.y) / px.height * 2 - 1;
			return new Vector3(ndcX * TanHalf * px.width / px.height, ndcY * TanHalf, 1);
		}

		/// <summary>
		/// The ray starts at the camera's own position, whereas Unity starts it on the camera's
		/// near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.rotation * ViewDirection(position)); }

		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + transform.rotation * (ViewDirection(position) * position.z); }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect px = PixelRect;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float x = local.x / (local.z * TanHalf * px.width / px.height);
			float y = local.y / (local.z * TanHalf);
			return new Vector3(px.x + (x + 1) / 2 * px.width, px.y + (y + 1) / 2 * px.height, local.z);
		}
	}

	// Moved by its velocity and slowed by its drag at each physics step; no gravity and no body-to-body collisions.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool useGravity = true;
		public bool isKinematic;
		public float drag;
		public float angularDrag = 0.05f;
		public float mass = 1;
		Vector3 m_force;

		public void AddForce(Vector3 force) { m_force += force; }

		internal static void Step(float dt)
		{
			foreach(Rigidbody body in Host.components.OfType<Rigidbody>().Where(b => !b.destroyed && b.gameObject.inScene && b.gameObject.activeInHierarchy))
			{
				if(!body.isKinematic)
				{
					body.velocity = (body.velocity + body.m_force / body.mass * dt) * Mathf.Clamp01(1 - body.drag * dt);
					// Angular velocity only decays here and never turns the transform; Unity
					// rotates the body by it at each physics step.
					body.angularVelocity *= Mathf.Clamp01(1 - body.angularDrag * dt);
					body.transform.position += body.velocity * dt;
				}
				body.m_force = Vector3.zero;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		// Sweeps a sphere of the given radius (0 for a ray) along a unit direction; a cast that starts inside
		// the collider does not hit it, as in Unity.
		internal virtual bool Cast(Vector3 origin, Vector3 direction, float radius, out float distance, out Vector3 normal)
		{
			distance = 0;
			normal = Vector3.zero;
			return false;
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		internal override bool Cast(Vector3 origin, Vector3 direction, float castRadius, out float distance, out Vector3 normal)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 c = transform.TransformPoint(center);
			float r = radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z))) + castRadius;
			Vector3 m = origin - c;
			float b = Vector3.Dot(m, direction);
			float disc = b * b - (m.sqrMagnitude - r * r);
			distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
			normal = (origin + direction * distance - c).normalized;
			return m.sqrMagnitude > r * r && b < 0 && disc >= 0;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Cast(Vector3 origin, Vector3 direction, float castRadius, out float distance, out Vector3 normal)
		{
			Quaternion q = transform.rotation;
			Vector3 scale = transform.lossyScale;
			Vector3 o = Quaternion.Inverse(q) * (origin - transform.TransformPoint(center));
			Vector3 d = Quaternion.Inverse(q) * direction;
			float[] half = { Mathf.Abs(size.x * scale.x) / 2 + castRadius, Mathf.Abs(size.y * scale.y) / 2 + castRadius, Mathf.Abs(size.z * scale.z) / 2 + castRadius };
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = 0;
			distance = 0;
			normal = Vector3.zero;
			for(int i = 0; i < 3; i++)
			{
				if(Mathf.Abs(ds[i]) < 1e-8f)
				{
					if(Mathf.Abs(os[i]) > half[i])
						return false;
					continue;
				}
				float t1 = (-half[i] - os[i]) / ds[i], t2 = (half[i] - os[i]) / ds[i];
				if(Mathf.Min(t1, t2) > near)
				{
					near = Mathf.Min(t1, t2);
					axis = i;
				}
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if(near > far || near < 0)
				return false;
			float[] n = new float[3];
			n[axis] = ds[axis] > 0 ? -1 : 1;
			distance = near;
			normal = q * new Vector3(n[0], n[1], n[2]);
			return true;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Cast(origin, direction, 0, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(origin, direction, 0, out hitInfo, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Cast(ray.origin, ray.direction, 0, out hitInfo, distance, layerMask); }

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return Cast(origin, direction, radius, out hitInfo, distance, layerMask);
		}

		// The nearest hit among the enabled colliders of active objects in the layers of the mask.
		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			direction = direction.normalized;
			foreach(Collider c in Host.components.OfType<Collider>())
			{
				if(c.destroyed || !c.enabled || !c.gameObject.inScene || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				if(c.Cast(origin, direction, radius, out float distance, out Vector3 normal) && distance <= maxDistance && distance < hitInfo.distance)
					hitInfo = new RaycastHit { point = origin + direction * distance - normal * radius, normal = normal, distance = distance, collider = c };
			}
			if(hitInfo.collider != null)
				return true;
			hitInfo = new RaycastHit();
			return false;
		}
	}
}
