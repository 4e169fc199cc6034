// A plain stand-in of the Unity engine for running the scripts outside Unity: the frame loop, scenes, Time, Application, Screen, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class GuiButton { public Rect rect; public string text; }

	// Not Unity API: the stand-in's own entry points for the host and the tests.
	public static class Engine
	{
		internal class Invocation { public MonoBehaviour owner; public MethodInfo method; public double due; public float repeat; }

		internal static List<GameObject> live = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static bool building, inFrame;
		internal static int frame;
		internal static double now;
		internal static string pendingLevel;

		public static List<GuiButton> GuiButtons { get; } = new List<GuiButton>();
		public static IEnumerable<GameObject> Objects { get { return live.ToArray(); } }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		internal static bool HasScene(string name) { return name != null && scenes.ContainsKey(name); }

		public static void LoadScene(string name)
		{
			Action build;
			if (name == null || !scenes.TryGetValue(name, out build)) { UnknownLevel(name); return; }
			pendingLevel = null;
			foreach (GameObject go in live.ToArray())
				if (!go.destroyed && go.transform.parent_ is null && !go.persistent) DestroyNow(go);
			Application.loadedLevelName = name;
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in live.ToArray()) SyncObject(go);
		}
		internal static void UnknownLevel(string name)
		{
			Debug.Log("Error: Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
		}

		public static void Frame(float dt = 1f / 30f)
		{
			inFrame = true;
			frame++;
			Input.NextFrame();
			Time.deltaTime = dt * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in live.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) all.Add(mb);
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && !mb.started) { mb.started = true; CallLife(mb, "Start"); }
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && mb.started) CallLife(mb, "Update");
			RunInvokes();
			RunCoroutines();
			// Physics and trigger messages run after Update, invokes and coroutines here. In Unity
			// the physics step comes before Update, and this stub never calls FixedUpdate or
			// LateUpdate.
			Physics.Step();
			GuiButtons.Clear();
			foreach (MonoBehaviour mb in all)
				if (Runs(mb) && mb.started) CallLife(mb, "OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (d.Value <= now + 1e-6) { doomed.Remove(d); DestroyNow(d.Key); }
			inFrame = false;
			if (pendingLevel != null) LoadScene(pendingLevel);
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			int n = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < n; i++) Frame(dt);
		}

		public static void RunInput()
		{
			while (Input.queue.Count > 0) Frame();
			Frame();
		}

		public static void MakePrefab(GameObject go)
		{
			go.live = false;
			live.Remove(go);
			foreach (Transform c in go.transform.children) MakePrefab(c.gameObject);
		}

		public static void Reset()
		{
			foreach (GameObject go in live.ToArray()) MarkDead(go);
			live.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); GuiButtons.Clear();
			Physics.overlaps.Clear();
			Input.Clear();
			building = inFrame = false;
			pendingLevel = null;
			now = 0; frame = 0;
			Time.deltaTime = 0; Time.timeScale = 1;
			Application.loadedLevelName = "";
			Application.lastOpenedURL = null;
			Screen.width = 1280; Screen.height = 800; Screen.lockCursor = false;
			AudioListener.volume = 1;
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabledRaw && mb.gameObject.live && mb.gameObject.activeInHierarchy;
		}

		// Brings the scripts of an object in line with its active state: Awake, OnEnable, OnDisable.
		internal static void SyncObject(GameObject go)
		{
			if (building || !go.live || go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb is null || mb.destroyed) continue;
				if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; CallLife(mb, "Awake"); }
				bool want = !mb.destroyed && go.live && go.activeInHierarchy && mb.enabledRaw;
				if (want && !mb.onEnabled) { mb.onEnabled = true; CallLife(mb, "OnEnable"); }
				else if (!want && mb.onEnabled) { mb.onEnabled = false; CallLife(mb, "OnDisable"); }
				if (!go.activeInHierarchy) StopAll(mb);
			}
		}
		internal static void SyncTree(GameObject go)
		{
			SyncObject(go);
			foreach (Transform c in go.transform.children.ToArray()) SyncTree(c.gameObject);
		}

		static void StopAll(MonoBehaviour mb)
		{
			invokes.RemoveAll(i => i.owner == (object)mb);
			foreach (Coroutine c in coroutines.FindAll(c => c.owner == (object)mb)) c.done = true;
			coroutines.RemoveAll(c => c.owner == (object)mb);
		}

		// ---- Destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj.destroyed) return;
			// Outside a frame, a zero delay destroys at once. Unity always waits for the end of
			// the current frame unless DestroyImmediate is used.
			if (t <= 0 && !inFrame) DestroyNow(obj);
			else doomed.Add(new KeyValuePair<Object, double>(obj, now + t));
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (!(go is null))
			{
				List<MonoBehaviour> mbs = new List<MonoBehaviour>(go.GetComponentsInChildren<MonoBehaviour>(true));
				foreach (MonoBehaviour mb in mbs)
					if (mb.onEnabled) { mb.onEnabled = false; CallLife(mb, "OnDisable"); }
				foreach (MonoBehaviour mb in mbs)
					if (mb.awoken) CallLife(mb, "OnDestroy");
				if (!(go.transform.parent_ is null)) go.transform.parent_.children.Remove(go.transform);
				MarkDead(go);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform is silently ignored here, while Unity logs an error for it.
			if (c is Transform) return;
			if (c is MonoBehaviour b)
			{
				if (b.onEnabled) { b.onEnabled = false; CallLife(b, "OnDisable"); }
				if (b.awoken) CallLife(b, "OnDestroy");
				StopAll(b);
			}
			if (!(c is null) && !(c.gameObject is null)) c.gameObject.components.Remove(c);
			obj.destroyed = true;
		}

		static void MarkDead(GameObject go)
		{
			go.destroyed = true;
			go.live = false;
			live.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) StopAll(mb);
			}
			foreach (Transform ch in go.transform.children.ToArray()) MarkDead(ch.gameObject);
		}

		// ---- Instantiate: copies the object tree; references inside the tree point to the copies ----
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src is null)
			{
				Object o = original.ShallowCopy();
				o.destroyed = false;
				return o;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<object, object> p in map.ToArray())
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, p.Key.GetType(), map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = pos ?? src.transform.position;
			copy.transform.rotation = rot ?? src.transform.rotation;
			SyncTree(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, GameObject parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name, true);
			map[src] = g;
			g.tag = src.tag; g.activeSelf_ = src.activeSelf_;
			Transform st = src.transform, gt = g.transform;
			map[st] = gt;
			gt.localPosition = st.localPosition; gt.localRotation = st.localRotation; gt.localScale = st.localScale;
			if (!(parent is null)) { gt.parent_ = parent.transform; parent.transform.children.Add(gt); }
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				if (c is Behaviour b) ((Behaviour)n).enabledRaw = b.enabledRaw;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in st.children) CopyTree(ch.gameObject, g, map);
			return g;
		}

		// Copies what Unity would serialize: public instance fields (not engine bookkeeping, not delegates).
		static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
		{
			// Private fields marked SerializeField are not copied, though Unity serializes them
			// into the copy.
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object r;
			if (v is Object) return map.TryGetValue(v, out r) ? r : v;
			if (v is Array a)
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (v is IList l && t.IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object x in l) nl.Add(CopyValue(x, map));
				return nl;
			}
			if (t.IsClass && t.Assembly == typeof(Engine).Assembly && t.IsDefined(typeof(SerializableAttribute), false))
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map);
				return n;
			}
			return v;
		}

		// ---- calls by name, reaching private methods as Unity does ----
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			string key = type.FullName + ":" + name + ":" + withArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1) continue;
					if (found == null || n == (withArg ? 1 : 0)) found = m;
				}
			}
			methods[key] = found;
			return found;
		}

		internal static void Call(object target, MethodInfo m, object arg)
		{
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { arg } : null); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			catch (ArgumentException e) { LogException(e); }
		}

		static void CallLife(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Call(mb, m, null);
		}

		// Like Unity, an exception in a script is reported and the frame goes on.
		internal static void LogException(Exception e) { Console.Error.WriteLine(e); }

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string name, float delay, float repeat)
		{
			MethodInfo m = FindMethod(owner.GetType(), name, false);
			if (m == null || m.GetParameters().Length != 0) { Debug.Log("Trying to Invoke method: " + owner.GetType().Name + "." + name + " couldn't be called."); return; }
			invokes.Add(new Invocation { owner = owner, method = m, due = now + delay, repeat = repeat });
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				GameObject go = inv.owner.gameObject;
				if (inv.owner.destroyed || go is null || !go.live || !go.activeInHierarchy) { invokes.Remove(inv); continue; }
				if (inv.due > now + 1e-6) continue;
				if (inv.repeat >= 0) inv.due += inv.repeat;
				else invokes.Remove(inv);
				Call(inv.owner, inv.method, null);
			}
		}

		// ---- coroutines (yield null, WaitForSeconds in scaled time, another coroutine) ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (owner.destroyed || owner.gameObject is null || !owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + (owner.gameObject is null ? "" : owner.name) + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.stepFrame = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
			object y = co.routine.Current;
			co.waitFor = null;
			co.resumeAt = now;
			// Any other yielded value, WaitForEndOfFrame included, resumes on the next frame. In
			// Unity, WaitForEndOfFrame resumes later in the same frame.
			if (y is WaitForSeconds w) co.resumeAt = now + w.seconds;
			else if (y is Coroutine c) co.waitFor = c;
			else if (y is IEnumerator e) co.waitFor = StartCoroutine(co.owner, e);
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				GameObject go = co.owner.gameObject;
				if (co.owner.destroyed || !go.live || !go.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (co.stepFrame >= frame || (co.waitFor != null && !co.waitFor.done) || co.resumeAt > now + 1e-6) continue;
				Step(co);
			}
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, WP8Player, MetroPlayerARM, LinuxPlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The platform stays Android unless a test sets it, whereas Unity reports the platform the
		/// player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		// Not Unity API: the last address OpenURL was given, for tests.
		public static string lastOpenedURL;

		public static void LoadLevel(string name)
		{
			if (!Engine.HasScene(name)) { Engine.UnknownLevel(name); return; }
			Engine.pendingLevel = name;
		}
		public static float GetStreamProgressForLevel(string name) { return Engine.HasScene(name) ? 1f : 0f; }
		public static void OpenURL(string url)
		{
			// The address is only recorded and printed. Unity hands it to the system to open.
			lastOpenedURL = url;
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
		public static bool lockCursor;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
	}

	public class AndroidJavaClass
	{
		string className;
		public AndroidJavaClass(string className) { this.className = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			// Only prints the call. Unity's AndroidJavaClass invokes the Java static method.
			string a = string.Join(", ", args.Select(x => x is string ? "\"" + x + "\"" : "" + x));
			Console.WriteLine("Android: " + className + "." + methodName + "(" + a + ")");
		}
	}
}
