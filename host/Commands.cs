// The typed commands of the start, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Commands
{
	/// <summary>
	/// The example coordinates follow the mission layout: the slider track sits at viewport x .06,
	/// and .06 × 1280 ≈ 77 pixels, while the 640-pixel track centred at y 400 spans 80 to 720, so
	/// 120 to 600 stays on it.
	/// </summary>
	public const string Help = @"commands:
  click NAME                  tap a button (see show) and run its handler
  tap X Y                     tap the screen (pixels, origin bottom left, 1280 x 800)
  drag X1 Y1 X2 Y2 [STEPS]    drag a finger (the mission's slider: drag 77 120 77 600)
  pinch AX AY BX BY AX2 AY2 BX2 BY2   two fingers from A,B to A2,B2
  key K                       press a key for a frame (F shoots)
  wait SECONDS                play on
  answer yes|no               answer the open native dialog
  send OBJECT METHOD [ARG]    SendMessage to the object of that name
  load SCENE                  Boot, Menu, GunSelection, LoadingScene, Theme1Level1, Theme2Level1, store, TestMenu
  show                        the scene, texts, buttons, images, dialog, time scale
  prefs                       the saved progress
  quit";

	// Runs one command; false on quit.
	public static bool Run(string line)
	{
		Console.WriteLine("> " + line);
		// Splitting on spaces and tabs with empty entries dropped lets several blanks separate
		// arguments; a blank line leaves no parts and counts as a command that went on.
		string[] p = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return true;
		// Numbers are read in the invariant culture, so decimals always take a dot; a malformed
		// number throws FormatException and a missing argument IndexOutOfRangeException, and
		// Program catches both as bad arguments.
		float F(int i) => float.Parse(p[i], CultureInfo.InvariantCulture);
		Vector2 V(int i) => new Vector2(F(i), F(i + 1));
		switch (p[0].ToLowerInvariant())
		{
			case "help": Console.WriteLine(Help); break;
			// The remaining words are joined back, so a name with a space, such as Next Mission,
			// can be clicked.
			case "click": Buttons.Click(string.Join(" ", p.Skip(1))); break;
			case "tap": Input.Tap(V(1)); Engine.RunInput(); break;
			case "drag": Input.Drag(V(1), V(3), p.Length > 5 ? int.Parse(p[5]) : 10); Engine.RunInput(); break;
			case "pinch": Input.Pinch(V(1), V(3), V(5), V(7), 10); Engine.RunInput(); break;
			// The key name is matched ignoring case, so key f presses KeyCode.F; an unknown name
			// throws ArgumentException.
			case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); Engine.Frame(); break;
			case "wait": Engine.Run(F(1)); break;
			case "answer":
				if (MNAndroidDialog.Open == null) Console.WriteLine("no dialog is open");
				else { MNAndroidDialog.Open.Answer(p[1].ToLowerInvariant() == "yes" ? MNDialogResult.YES : MNDialogResult.NO); Engine.Frame(); }
				break;
			case "send":
				// Ordering by the negated active flag puts active objects first, since false sorts
				// before true, so an active object wins when several share the name.
				GameObject go = Engine.Objects.Where(o => o.name == p[1]).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
				if (go == null) { Console.WriteLine("no object " + p[1]); break; }
				if (p.Length > 3) go.SendMessage(p[2], Arg(p[3])); else go.SendMessage(p[2]);
				Engine.Frame();
				break;
			case "load": Application.LoadLevel(p[1]); Engine.Frame(); break;
			case "show": Show(); break;
			case "prefs": Console.WriteLine(File.Exists(PlayerPrefs.FilePath) ? File.ReadAllText(PlayerPrefs.FilePath).TrimEnd() : "(nothing saved)"); break;
			case "quit": return false;
			default: Console.WriteLine("unknown command (help lists them)"); break;
		}
		return true;
	}

	static object Arg(string s)
	{
		// Integers are tried first, so 3 is sent as an int, 3.5 as a float and anything else as
		// the string itself.
		if (int.TryParse(s, out int i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) return f;
		return s;
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		GameObject[] on = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
		foreach (GameObject go in on)
		{
			GUIText t = go.GetComponent<GUIText>();
			Vector3 v = go.transform.position;
			// A GUIText is listed only when its position lies inside the 0..1 viewport on both
			// axes, so texts parked off the screen stay out of the listing.
			if (t != null && t.enabled && !string.IsNullOrEmpty(t.text) && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1)
				Console.WriteLine("  " + go.name + ": " + t.text.Trim().Replace("\n", " | "));
			TextMesh m = go.GetComponent<TextMesh>();
			if (m != null) Console.WriteLine("  " + go.name + ": " + m.text);
		}
		Console.WriteLine("buttons: " + string.Join(", ", Buttons.VisibleNames()));
		// Objects without a GUITexture give null here, which Visible rejects; the rest are listed
		// only if they are not registered as buttons.
		var pics = on.Select(o => o.GetComponent<GUITexture>()).Where(g => Buttons.Visible(g) && !Buttons.IsButton(g));
		Console.WriteLine("images: " + string.Join(", ", pics.Select(g => g.name)));
		if (Engine.GuiButtons.Count > 0) Console.WriteLine("gui buttons: " + string.Join(", ", Engine.GuiButtons.Select(b => b.text)));
		MNAndroidDialog d = MNAndroidDialog.Open;
		if (d != null) Console.WriteLine("dialog: " + d.title + " - " + d.message + " [" + d.yes + "] [" + d.no + "] (answer yes|no)");
	}
}
