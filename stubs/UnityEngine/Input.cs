// A plain stand-in of the Unity engine for running the scripts outside Unity: touches, the mouse they stand for, keys, queued by the host and tests.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		internal class InputFrame { public List<Touch> touches = new List<Touch>(); public List<KeyCode> keys = new List<KeyCode>(); }
		internal static Queue<InputFrame> queue = new Queue<InputFrame>();
		static InputFrame cur = new InputFrame();
		static Vector3 mouse;
		static Vector2 mouseDelta;

		// One queued input frame a game frame; the first touch also counts as mouse button 0, as on a phone.
		internal static void NextFrame()
		{
			cur = queue.Count > 0 ? queue.Dequeue() : new InputFrame();
			mouseDelta = Vector2.zero;
			if (cur.touches.Count > 0)
			{
				mouseDelta = cur.touches[0].deltaPosition;
				mouse = cur.touches[0].position;
			}
		}
		internal static void Clear()
		{
			queue.Clear();
			cur = new InputFrame();
			mouse = Vector3.zero;
			mouseDelta = Vector2.zero;
		}

		public static int touchCount { get { return cur.touches.Count; } }
		public static Touch GetTouch(int index) { return cur.touches[index]; }
		public static Touch[] touches { get { return cur.touches.ToArray(); } }
		public static Vector3 mousePosition { get { return mouse; } }
		static bool Phase(int button, params TouchPhase[] phases)
		{
			return button == 0 && cur.touches.Count > 0 && System.Array.IndexOf(phases, cur.touches[0].phase) >= 0;
		}
		public static bool GetMouseButtonDown(int button) { return Phase(button, TouchPhase.Began); }
		public static bool GetMouseButtonUp(int button) { return Phase(button, TouchPhase.Ended, TouchPhase.Canceled); }
		public static bool GetMouseButton(int button) { return Phase(button, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary); }
		public static bool GetKeyDown(KeyCode key) { return cur.keys.Contains(key); }
		public static float GetAxis(string axisName)
		{
			// Any axis name other than the two mouse axes gives 0 here, unlike Unity, which throws
			// an ArgumentException for an axis that is not set up.
			return axisName == "Mouse X" ? mouseDelta.x : axisName == "Mouse Y" ? mouseDelta.y : 0f;
		}

		// ---- Not Unity API: the queue the host and the tests fill (screen pixels, origin bottom-left) ----
		public static void Tap(Vector2 p) { Drag(p, p, 0); }

		public static void Drag(Vector2 from, Vector2 to, int steps)
		{
			Pinch(from, Vector2.zero, to, Vector2.zero, steps, 1);
		}

		public static void Pinch(Vector2 a0, Vector2 b0, Vector2 a1, Vector2 b1, int steps) { Pinch(a0, b0, a1, b1, steps, 2); }

		static void Pinch(Vector2 a0, Vector2 b0, Vector2 a1, Vector2 b1, int steps, int fingers)
		{
			Vector2[] from = { a0, b0 }, to = { a1, b1 }, prev = { a0, b0 };
			for (int s = 0; s <= steps + 1; s++)
			{
				InputFrame f = new InputFrame();
				for (int i = 0; i < fingers; i++)
				{
					Vector2 p = s == 0 ? from[i] : s > steps ? to[i] : Vector2.Lerp(from[i], to[i], (float)s / steps);
					TouchPhase ph = s == 0 ? TouchPhase.Began : s > steps ? TouchPhase.Ended : TouchPhase.Moved;
					f.touches.Add(new Touch { fingerId = i, position = p, deltaPosition = p - prev[i], phase = ph });
					prev[i] = p;
				}
				queue.Enqueue(f);
			}
		}

		public static void Press(KeyCode k)
		{
			InputFrame f = new InputFrame();
			f.keys.Add(k);
			queue.Enqueue(f);
		}
	}
}
