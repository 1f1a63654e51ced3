// The host's part of the engine: loads the scenes of Scenes, steps frames of 0.02 s and turns the
// typed commands into input. Usage: dotnet run --project example [-- SCENE] [--android]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using com.unity3d.player;
using UnityEngine;

public static class Host
{
	const string Usage = "commands: click NAME, key Escape|Menu, down X, move X, up X, enter NAME, exit NAME, device ROTATION ORIENTATION, wait SECONDS, show";
	/// <summary>
	/// The colliders that have entered the trigger and not yet exited. Each Frame sends
	/// OnTriggerStay for every one of them. The scene builder clears the list because Engine.Load
	/// has already destroyed their objects.
	/// </summary>
	static List<Collider> inside = new List<Collider>();

	public static void Main(string[] args)
	{
		// The scene is the first argument other than --android, and StartSurface when there is
		// none. For example, "Level3 --android" loads Level3 with the platform set to Android.
		Start(args.FirstOrDefault(a => a != "--android") ?? "StartSurface", args.Contains("--android"));
		Console.WriteLine(Usage);
		string line;
		// The loop ends when a script calls Application.Quit, which sets quit, or when standard
		// input closes.
		while (!Application.quit && (line = Console.ReadLine()) != null)
		{
			// Each of these exceptions means a malformed command, and the usage line is printed. A
			// bad number gives FormatException, an unknown key name gives ArgumentException from
			// Enum.Parse, and device without its second number gives IndexOutOfRangeException.
			try { Run(line); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine(Usage); }
		}
	}

	public static void Start(string scene, bool android)
	{
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Application.quit = false;
		// The server is started before the first scene loads, so the proxy setting is in place
		// before any script makes a WWW request. A second Start returns at once.
		HouseAdServer.Start();
		Engine.builder = name => { inside.Clear(); Scenes.Build(name); };
		Engine.Load(scene);
	}

	// Runs one command: one frame, or for wait as many frames as fit in the time; show runs none.
	public static void Run(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// A missing argument becomes "", so Number or int.Parse throws FormatException, which Main
		// catches.
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0])
		{
			case "click": Frame(() => Click(arg)); break;
			// Engine.Step clears keyUp after OnGUI, so GetKeyUp is true for this one frame only.
			case "key": Input.keyUp = Enum.Parse<KeyCode>(arg); Frame(null); break;
			// mouseDown and mouseUp last one frame as well. mousePosition keeps its value until
			// the next down, move or up command.
			case "down": Input.mouseDown = true; Mouse(arg); break;
			case "move": Mouse(arg); break;
			case "up": Input.mouseUp = true; Mouse(arg); break;
			case "enter": Enter(arg); break;
			case "exit": Exit(arg); break;
			case "device":
				Device.rotation = int.Parse(arg);
				Device.orientation = int.Parse(words[2]);
				Frame(null);
				break;
			case "wait":
				// The frame count is seconds divided by 0.02 and rounded, so "wait 1" runs 50
				// frames. The loop stops early if a script quits.
				for (int i = (int)Math.Round(Number(arg) / Time.deltaTime); i > 0 && !Application.quit; i--) Frame(null);
				break;
			case "show": Show(); break;
			default: Console.WriteLine(Usage); break;
		}
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static void Mouse(string x)
	{
		// Only x comes from the command. y is the middle of the screen, 480 / 2 = 240, and uses
		// integer division.
		Input.mousePosition = new Vector3(Number(x), Screen.height / 2, 0);
		Frame(null);
	}

	// A frame in which the bodies inside the trigger stay in it.
	static void Frame(Action input)
	{
		Engine.Step(() =>
		{
			if (input != null) input();
			// This runs inside Step's input phase, so the stay messages arrive after Start and
			// before Update.
			foreach (var body in inside.ToArray()) Trigger("OnTriggerStay", body);
		});
	}

	static void Trigger(string message, Collider body)
	{
		// Only an active object named StopCube receives the message. In scenes without one, the
		// message is dropped.
		var trigger = GameObject.Find("StopCube");
		if (trigger != null) trigger.SendMessage(message, body);
	}

	static void Enter(string name)
	{
		var body = new GameObject(name);
		body.AddComponent<Rigidbody>();
		var collider = body.AddComponent<Collider>();
		// The Rigidbody lets attachedRigidbody find a body. The collider is added to inside only
		// after OnTriggerEnter, but still before Frame's stay loop, so it also gets OnTriggerStay
		// in the same frame.
		Frame(() => { Trigger("OnTriggerEnter", collider); inside.Add(collider); });
	}

	static void Exit(string name)
	{
		// With duplicate names, the first body that entered is the one that exits.
		var body = inside.FirstOrDefault(c => c.name == name);
		if (body == null) { Console.WriteLine(name + " is not inside"); return; }
		// The body is removed before the frame so it gets no stay message. Its object is destroyed
		// after the frame, so OnTriggerExit still sees it alive.
		inside.Remove(body);
		Frame(() => Trigger("OnTriggerExit", body));
		UnityEngine.Object.Destroy(body.gameObject);
	}

	// A tk2d button is clicked, a toggle flipped, anything else gets NGUI's OnClick message.
	static void Click(string name)
	{
		var g = GameObject.Find(name);
		if (g == null) { Console.WriteLine("no active " + name); return; }
		var toggle = g.GetComponent<tk2dUIToggleButton>();
		var item = g.GetComponent<tk2dUIItem>();
		// The toggle is checked first, so an object with both components is only flipped. The IsOn
		// setter raises OnToggle.
		if (toggle != null) toggle.IsOn ^= true;
		else if (item != null) item.SimulateClick();
		else g.SendMessage("OnClick");
	}

	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		var components = UnityEngine.Object.FindObjectsOfType<Component>();
		foreach (var g in UnityEngine.Object.FindObjectsOfType<GameObject>())
		{
			var t = g.transform;
			Console.WriteLine(g.name + " at " + t.position + " scale " + t.localScale + " rotation " + Format(t.localRotation.eulerAngles.z));
			// Every active component except the Transform is listed. The Transform's values
			// already appear on the object's line.
			foreach (var c in components.Where(c => c.gameObject == g && !(c is Transform)))
			{
				var type = c.GetType();
				// Public instance fields include inherited ones, but properties are limited to
				// those the component's own type declares.
				var members = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Format(f.GetValue(c)))
					.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(p => p.Name + "=" + Format(p.GetValue(c))));
				Console.WriteLine("  " + type.Name + " " + string.Join(" ", members));
			}
		}
		// GameData's public static fields, read with a null target.
		Console.WriteLine("GameData " + string.Join(" ", typeof(GameData).GetFields().Select(f => f.Name + "=" + Format(f.GetValue(null)))));
		Console.WriteLine("saved " + string.Join(" ", PlayerPrefs.Saved().Select(p => p.Key + "=" + p.Value)));
	}

	static string Format(object value)
	{
		if (value == null) return "null";
		if (value is GameObject) return ((GameObject)value).name;
		if (value is Component) return ((Component)value).name;
		var material = value as Material;
		// A material shows the size of its texture's raw bytes, because nothing is decoded.
		if (material != null) return material.name + (material.mainTexture == null ? "" : "(texture of " + material.mainTexture.data.Length + " bytes)");
		// Strings are excluded because a string is an IEnumerable of chars and would print as a
		// list of letters.
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}
}
