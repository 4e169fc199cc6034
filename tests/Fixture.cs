// Shared set-up: before each test a clean engine, empty saved prefs in a temp file, the scripts'
// statics at their initial values and no billing listeners; helpers that drive the host's scenes.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	readonly TextWriter stdout = Console.Out;
	readonly StringWriter log = new StringWriter();
	protected string Log => log.ToString();

	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		Restart();
		Console.SetOut(log);
	}

	public void Dispose() => Console.SetOut(stdout);

	// The scripts' static fields as the program first sees them (a type initializer does not run twice).
	static readonly (FieldInfo, object)[] initial = typeof(StaticVariables).Assembly.GetTypes()
		.Where(t => t.Namespace == null && !t.IsGenericTypeDefinition && !t.Name.Contains('<'))
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null))).ToArray();

	// A new start of the program: all but the saved prefs goes back to its first state.
	protected static void Restart()
	{
		Engine.Reset();
		foreach ((FieldInfo f, object v) in initial) f.SetValue(null, v is Array a ? a.Clone() : v);
		GoogleIABManager.purchaseSucceededEvent = null;
		GoogleIABManager.purchaseFailedEvent = null;
		GoogleIABManager.queryInventorySucceededEvent = null;
		GoogleIABManager.queryInventoryFailedEvent = null;
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
	}

	// As the program starts: the boot scene, then the scene LoadGame picks.
	protected static void Boot(bool started = true)
	{
		if (started) PlayerPrefs.SetString(MyGamePrefs.Is_NewGame, "false");
		Engine.LoadScene("Boot");
		Engine.Frame();
		Engine.Frame();
	}

	protected static void Load(string scene) { Engine.LoadScene(scene); Engine.Frame(); }
	protected static void Wait(float s) => Engine.Run(s);
	protected static void Click(string name) => Assert.True(Buttons.Click(name), "cannot click " + name);
	protected static bool Visible(string name) => Buttons.VisibleNames().Contains(name);
	protected static GameObject Obj(string name) => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).First();
	protected static T Get<T>(string name) where T : class => Engine.Objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);
	protected static string Text(string name) => Get<GUIText>(name).text;
	protected static GUITexture Tex(string name) => Get<GUITexture>(name);
	protected static int Int(string key) => PlayerPrefs.GetInt(key);
	protected static void Send(string name, string method) { Obj(name).SendMessage(method); Engine.Frame(); }
	protected static void Drag(float x0, float y0, float x1, float y1) { Input.Drag(new Vector2(x0, y0), new Vector2(x1, y1), 10); Engine.RunInput(); }
	protected static void Tap(float x, float y) { Input.Tap(new Vector2(x, y)); Engine.RunInput(); }
	protected static void Key(KeyCode k) { Input.Press(k); Engine.Frame(); }
	protected static void Buy(string product) => GoogleIABManager.purchaseSucceededEvent(new GooglePurchase { productId = "com.integer.americansniperassassin." + product });
	protected static string Dialog => MNAndroidDialog.Open?.title;
	protected static void Answer(bool yes) { MNAndroidDialog.Open.Answer(yes ? MNDialogResult.YES : MNDialogResult.NO); Engine.Frame(); }

	// A started game's mission of that theme and level (as the menu and gun selection leave it),
	// its details page closed.
	protected static void Mission(int theme, int level)
	{
		Boot();
		StaticVariables.ThemeName = "Theme" + theme;
		if (theme == 1) StaticVariables._levelNumber = level; else StaticVariables._levelNumber1 = level;
		Load("Theme" + theme + "Level1");
		Click("Play");
	}
	// A tap on the play area arms the gun, then the slider is dragged to the top: the scope zooms.
	protected static void ArmAndZoom() { Tap(640, 400); Drag(77, 120, 77, 600); }
	// A drag on the play area arms the gun and turns the scope by 0.1 degree a pixel.
	protected static void Aim(float dx, float dy) => Drag(640, 400, 640 + dx, 400 + dy);
	protected static void Shoot() => Key(KeyCode.F);
}
