// The scenes' buttons: a name, the GUITexture the player sees, and the handler it is bound to in
// the scene (null when the scripts read the tap themselves, as Store_RS does).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Buttons
{
	static readonly List<(string name, GUITexture tex, Action act)> list = new List<(string, GUITexture, Action)>();

	public static void Clear() { list.Clear(); }

	public static GUITexture Add(string name, GUITexture tex, Action act)
	{
		list.Add((name, tex, act));
		return tex;
	}

	public static bool IsButton(GUITexture t) { return list.Any(b => b.tex == t); }

	// Enabled, active and its centre on the screen.
	public static bool Visible(GUITexture t)
	{
		if (t == null || !t.enabled || !t.gameObject.activeInHierarchy) return false;
		Vector2 c = Center(t);
		return c.x >= 0 && c.y >= 0 && c.x < Screen.width && c.y < Screen.height;
	}

	static Vector2 Center(GUITexture t)
	{
		Rect r = t.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	public static IEnumerable<string> VisibleNames()
	{
		return list.Where(b => Visible(b.tex)).Select(b => b.name).Distinct();
	}

	// Taps the button (or a GUI.Button of the last frame with that label), runs the input frames,
	// then calls its handler. False when there is no such button on the screen.
	public static bool Click(string name)
	{
		foreach (var b in list.ToArray())
		{
			if (!b.name.Equals(name, StringComparison.OrdinalIgnoreCase) || !Visible(b.tex)) continue;
			Input.Tap(Center(b.tex));
			Engine.RunInput();
			if (b.act != null)
			{
				b.act();
				Engine.Frame();
			}
			return true;
		}
		GuiButton g = Engine.GuiButtons.FirstOrDefault(x => string.Equals(x.text, name, StringComparison.OrdinalIgnoreCase));
		if (g != null)
		{
			Input.Tap(new Vector2(g.rect.x + g.rect.width / 2, Screen.height - g.rect.y - g.rect.height / 2));
			Engine.RunInput();
			return true;
		}
		Console.WriteLine(list.Any(b => b.name.Equals(name, StringComparison.OrdinalIgnoreCase)) ? name + " is not visible" : "no button " + name);
		return false;
	}
}
