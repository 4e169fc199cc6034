// A plain stand-in of the Unity engine for running the scripts outside Unity: objects, game objects, components, transforms, scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;
		public virtual string name { get { return _name; } set { _name = value; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			if (a is null && b is null) return true;
			if (b is null) return a.destroyed;
			if (a is null) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o == null); }
		public override string ToString() { return name; }
		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (!(obj is null)) Engine.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object target)
		{
			// Marks the GameObject whether it is a root or a child; Unity applies
			// DontDestroyOnLoad only to root GameObjects and warns otherwise.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (!(go is null)) go.persistent = true;
		}
		public static Object Instantiate(Object original) { return Engine.Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, persistent, live;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			if (register) { live = true; Engine.live.Add(this); }
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { Transform p = transform.parent_; return activeSelf_ && (p is null || p.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (activeSelf_ == value) return;
			activeSelf_ = value;
			Engine.SyncTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Engine.SyncObject(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public T[] GetComponents<T>() where T : class
		{
			List<T> l = new List<T>();
			foreach (Component c in components) if (c is T t && !c.destroyed) l.Add(t);
			return l.ToArray();
		}
		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class
		{
			List<T> l = new List<T>();
			Collect(this, includeInactive, l);
			return l.ToArray();
		}
		static void Collect<T>(GameObject go, bool inactive, List<T> l) where T : class
		{
			if (!inactive && !go.activeInHierarchy) return;
			l.AddRange(go.GetComponents<T>());
			foreach (Transform ch in go.transform.children) Collect(ch.gameObject, inactive, l);
		}
		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; !(t is null); t = t.parent_)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			if (!activeInHierarchy) return;
			bool found = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value != null);
				if (m == null) continue;
				found = true;
				Engine.Call(c, m, value);
			}
			// A missing receiver goes through Debug.Log here, where Unity's default, which
			// requires a receiver, reports it as an error.
			if (!found) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined just finds nothing here and gives null (an empty array in
			// the method below), unlike Unity, which throws for an undefined tag.
			foreach (GameObject go in Engine.live) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> l = new List<GameObject>();
			foreach (GameObject go in Engine.live) if (go.tag == tag && go.activeInHierarchy) l.Add(go);
			return l.ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject?.transform; } }
		public override string name { get { return gameObject?.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : class { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		// Unity 4's shortcuts to sibling components.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		internal Transform parent_;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parent_; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				if (!(parent_ is null)) parent_.children.Remove(this);
				parent_ = value;
				if (!(value is null)) value.children.Add(this);
				// World position and rotation are kept, but localScale is left as it was, so the
				// world scale can change on reparenting; Unity also adjusts the local scale to
				// keep the world scale where it can.
				position = p; rotation = r;
				Engine.SyncTree(gameObject);
			}
		}
		public Transform Find(string n)
		{
			// Matches only a direct child's exact name; Unity's Find also takes a slash-separated
			// path that walks down several levels.
			foreach (Transform c in children) if (c.name == n) return c;
			return null;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_ is null ? v : parent_.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 v = Quaternion.Inverse(localRotation) * ((parent_ is null ? w : parent_.InverseTransformPoint(w)) - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 position
		{
			get { return parent_ is null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ is null ? value : parent_.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parent_ is null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ is null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parent_ is null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }
		public void Translate(Vector3 t, Space relativeTo) { position += relativeTo == Space.Self ? TransformDirection(t) : t; }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo) { Turn(Quaternion.Euler(eulers), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Turn(Quaternion.AngleAxis(angle, axis), Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo) { Turn(Quaternion.AngleAxis(angle, axis), relativeTo); }
		void Turn(Quaternion q, Space s)
		{
			if (s == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour && !(gameObject is null)) Engine.SyncObject(gameObject);
			}
		}
		internal bool enabledRaw { get { return _enabled; } set { _enabled = value; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int stepFrame;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method.Name == methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value != null);
			// Logged through Debug.Log here; Unity reports a coroutine that couldn't be started as
			// an error.
			if (m == null) { Debug.Log("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, args));
		}
	}
}
