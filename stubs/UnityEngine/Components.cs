// A plain stand-in of the Unity engine for running the scripts outside Unity: cameras, GUI, rendering and sound kept as values, simple box physics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0);
		public bool orthographic;
		public float orthographicSize = 5f;
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		// The first active, enabled camera on an object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.live)
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Component c in go.components)
							if (c is Camera cam && !cam.destroyed && cam.enabled) return cam;
				return null;
			}
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
	}

	// ---- GUI ----
	public class GUIElement : Behaviour
	{
		// Screen pixels, origin bottom-left: the viewport position (transform x, y) times the screen.
		public virtual Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width, p.y * Screen.height, 0, 0);
		}
		public bool HitTest(Vector3 screenPosition)
		{
			return enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
	}

	public class GUIStyle { }

	public static class GUI
	{
		// True in the frame a click ends inside the rect (GUI rects are measured from the top left).
		public static bool Button(Rect position, string text)
		{
			Engine.GuiButtons.Add(new GuiButton { rect = position, text = text });
			// Only the release is checked here, so a press that began elsewhere still counts.
			// Unity's button also needs the press to start inside it.
			if (!Input.GetMouseButtonUp(0)) return false;
			Vector3 m = Input.mousePosition;
			return position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	public class TextMesh : Component { public string text = ""; }

	// ---- rendering, kept as values ----
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object { public Texture mainTexture; }

	public class Renderer : Component
	{

		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class ParticleSystem : Component { public bool enableEmission = true; }

	public class Animator : Behaviour
	{
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, int> ints = new Dictionary<string, int>();
		// A trigger stays set: nothing here consumes it.
		public void SetTrigger(string name) { bools[name] = true; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
		public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
	}

	// ---- sound: says on the console what it would play, unless the listener's volume is 0 ----
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		public void Play() { Say(clip); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Say(clip); }
		static void Say(AudioClip c) { if (AudioListener.volume > 0) Console.WriteLine("Sound: " + (c is null ? "(none)" : c.name)); }
	}

	public class AudioListener : Behaviour { public static float volume = 1f; }

	// ---- physics: colliders are axis-aligned boxes around their objects ----
	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }
		public bool Intersects(Bounds b)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		/// <summary>
		/// Every collider except BoxCollider is treated here as a box the size of the object's
		/// scale. In Unity, the collider's own shape decides its bounds.
		/// </summary>
		public virtual Bounds bounds { get { return new Bounds(transform.position, Abs(transform.lossyScale)); } }
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		// Ignores rotation: the box is the scaled size around position + scaled center.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position + Vector3.Scale(center, s), Abs(Vector3.Scale(size, s)));
			}
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		/// <summary>
		/// The velocity changes at once, using this frame's deltaTime. Unity applies the force over
		/// its next fixed physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			float dt = Time.deltaTime;
			if (mode == ForceMode.Force) velocity += force * dt / mass;
			else if (mode == ForceMode.Acceleration) velocity += force * dt;
			else if (mode == ForceMode.Impulse) velocity += force / mass;
			else velocity += force;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider is null ? null : collider.transform; } }
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders()
		{
			List<Collider> l = new List<Collider>();
			foreach (GameObject go in Engine.live)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed) l.Add(col);
			return l;
		}

		// The nearest active, enabled, solid collider the ray enters (trigger zones are not hit).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				// Triggers are skipped here, but Unity's Raycast hits trigger colliders by
				// default.
				if (c.isTrigger) continue;
				float t;
				if (Slab(c.bounds, origin, d, out t) && t <= distance)
				{
					distance = t;
					found = true;
					hitInfo = new RaycastHit { point = origin + d * t, distance = t, collider = c };
				}
			}
			return found;
		}

		static bool Slab(Bounds b, Vector3 o, Vector3 d, out float t)
		{
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { b.min.x, b.min.y, b.min.z }, maxs = { b.max.x, b.max.y, b.max.z };
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(ds[i]) < 1e-9f)
				{
					if (os[i] < mins[i] || os[i] > maxs[i]) return false;
					continue;
				}
				float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			// A ray starting inside a collider does not hit it, as in Unity.
			if (tmin > tmax || tmin < 0) return false;
			t = tmin;
			return true;
		}

		// Moves rigidbodies by their velocity, then sends OnTriggerEnter to the trigger's object
		// for every collider that starts to overlap it this frame.
		internal static void Step()
		{
			foreach (GameObject go in Engine.live.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Rigidbody rb && !rb.isKinematic && !rb.destroyed && rb.velocity != Vector3.zero)
							go.transform.position += rb.velocity * Time.deltaTime;
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			foreach (Collider t in all)
			{
				if (!t.isTrigger) continue;
				Bounds b = t.bounds;
				foreach (Collider o in all)
				{
					if (o == t || o.gameObject == t.gameObject || !b.Intersects(o.bounds)) continue;
					now.Add((t, o));
					if (!overlaps.Contains((t, o))) entered.Add((t, o));
				}
			}
			overlaps = now;
			// Neither object needs a Rigidbody here, and only the trigger's object gets the
			// message. Unity requires a Rigidbody on one of them and sends OnTriggerEnter to both
			// objects.
			foreach ((Collider t, Collider o) in entered)
			{
				GameObject go = t.gameObject;
				if (t.destroyed || o.destroyed || !t.enabled || !o.enabled || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					System.Reflection.MethodInfo m = Engine.FindMethod(c.GetType(), "OnTriggerEnter", true);
					if (m != null && m.GetParameters().Length == 1) Engine.Call(c, m, o);
				}
			}
		}
	}
}
