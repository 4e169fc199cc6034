// Stand-in for the iTween tweening plug-in: a plain stand-in for running outside the phone.
// Only the calls the scripts make. Each tween is an iTween component on its object, so it runs in
// the engine's frame loop (scaled time). Every ease type runs linear; unknown keys are ignored.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring }
	public enum LoopType { none, loop, pingPong }

	string kind;          // "move", "scale" or "fade" (the alpha is kept in x)
	bool local;
	Vector3 from, to;
	float time, delay, elapsed;
	LoopType loop;
	bool back;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i].ToString().ToLower()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Move(target, args, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Move(target, args, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Scale(target, args, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Scale(target, args, true); }

	public static void ScaleBy(GameObject target, Hashtable args)
	{
		Vector3 now = target.transform.localScale;
		Vector3 by = Values(args, "amount", new Vector3(1, 1, 1));
		Launch(target, args, "scale", now, new Vector3(now.x * by.x, now.y * by.y, now.z * by.z), false, false);
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		GUITexture g = target.GetComponent<GUITexture>();
		if (g == null)
			return;
		float a = g.color.a;
		object given = args["alpha"] != null ? args["alpha"] : args["a"];
		Launch(target, args, "fade", new Vector3(a, 0, 0), new Vector3(given != null ? F(given) : a, 0, 0), true, false);
	}

	static void Move(GameObject target, Hashtable args, bool isFrom)
	{
		bool isLocal = true.Equals(args["islocal"]) || true.Equals(args["local"]);
		Vector3 now = isLocal ? target.transform.localPosition : target.transform.position;
		Launch(target, args, "move", now, Values(args, "position", now), isFrom, isLocal);
	}

	static void Scale(GameObject target, Hashtable args, bool isFrom)
	{
		Vector3 now = target.transform.localScale;
		Launch(target, args, "scale", now, Values(args, "scale", now), isFrom, false);
	}

	// The given vector (or the start one) with the single axes "x", "y", "z" put in.
	static Vector3 Values(Hashtable args, string key, Vector3 v)
	{
		if (args[key] is Vector3)
			v = (Vector3)args[key];
		if (args["x"] != null) v.x = F(args["x"]);
		if (args["y"] != null) v.y = F(args["y"]);
		if (args["z"] != null) v.z = F(args["z"]);
		return v;
	}

	static float F(object o)
	{
		return System.Convert.ToSingle(o);
	}

	// A ...From tween starts at the given values (at once) and returns to the current ones.
	static void Launch(GameObject target, Hashtable args, string kind, Vector3 now, Vector3 given, bool isFrom, bool isLocal)
	{
		foreach (iTween old in target.GetComponents<iTween>())
		{
			if (old.kind == kind)
			{
				old.enabled = false;
				Destroy(old);
			}
		}
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.local = isLocal;
		tw.from = isFrom ? given : now;
		tw.to = isFrom ? now : given;
		tw.time = args["time"] != null ? F(args["time"]) : 1f;
		tw.delay = args["delay"] != null ? F(args["delay"]) : 0f;
		if (args["looptype"] is LoopType)
			tw.loop = (LoopType)args["looptype"];
		if (isFrom)
			tw.Apply(tw.from);
	}

	void Update()
	{
		float dt = Time.deltaTime;
		if (delay > 0)
		{
			delay -= dt;
			if (delay > 0)
				return;
			dt = -delay;
			delay = 0;
		}
		elapsed += dt;
		if (elapsed >= time)
		{
			if (loop == LoopType.none)
			{
				Apply(to);
				enabled = false;
				Destroy(this);
				return;
			}
			elapsed = time > 0 ? elapsed % time : 0;
			if (loop == LoopType.pingPong)
				back = !back;
		}
		float p = time > 0 ? elapsed / time : 1;
		Vector3 a = back ? to : from;
		Vector3 b = back ? from : to;
		Apply(a + (b - a) * p);
	}

	void Apply(Vector3 v)
	{
		if (kind == "move")
		{
			if (local)
				transform.localPosition = v;
			else
				transform.position = v;
		}
		else if (kind == "scale")
		{
			transform.localScale = v;
		}
		else
		{
			GUITexture g = GetComponent<GUITexture>();
			Color c = g.color;
			c.a = v.x;
			g.color = c;
		}
	}
}
