// The host's scene table: in place of the engine's scenes, each scene is built here as objects
// that carry the scripts, with the fields that the scenes would set.
using System.Linq;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Engine.Load calls this through Host's builder after every object of the previous scene is
	/// destroyed. Every scene, Help included, gets a Main Camera with an AudioSource that is
	/// already playing.
	/// </summary>
	public static void Build(string scene)
	{
		var camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>().Play();
		int level;
		if (scene == "StartSurface")
		{
			var menu = Make("StartSurface").AddComponent<StartSurfaceControl>();
			menu.b_StartGame = Button("b_StartGame");
			// Unlike the other buttons, the start button carries its own AudioSource.
			menu.b_StartGame.gameObject.AddComponent<AudioSource>();
			menu.b_Setting = Button("b_Setting");
			menu.b_Help = Button("b_Help");
			menu.b_Rate = Button("b_Rate");
			menu.b_Moregames = Button("b_Moregames");
			menu.b_Moregames.gameObject.AddComponent<StartSurfaceButtonControl>();
			menu.b_Quit = Button("b_Quit");
			menu.loadingPlayerPrefs = Make("loadingPlayerPrefs");
			// Each scene's advertisement object gets its own loadtype: StartSurface 1, ChooseLevel
			// 3, LoadLevelScene 2 and levels 0.
			Advertisement(1);
		}
		else if (scene == "ChooseLevel")
		{
			var choose = Make("ChooseLevel").AddComponent<ChooseLevelControl>();
			choose.pagesParent = Make("pagesParent");
			// The three pages sit under pagesParent at local x 0, 3 and 6.
			choose.pages = Enumerable.Range(0, 3).Select(i => Make("page" + i, choose.pagesParent, 3 * i)).ToArray();
			// dot0 starts on spriteId 1, which is LightDot, and the other dots start on 0, which
			// is DarkDot.
			choose.dots = Enumerable.Range(0, 3).Select(i => Sprite("dot" + i, i == 0 ? 1 : 0, "DarkDot", "LightDot")).ToArray();
			choose.b_Goback = Button("b_Goback");
			choose.loadingPlayerPrefs = Make("loadingPlayerPrefs");
			Advertisement(3);
		}
		else if (scene == "Setting")
		{
			var setting = Make("Setting").AddComponent<SettingControl>();
			setting.soundOn = Button("soundOn");
			setting.soundOff = Button("soundOff");
			setting.BgmOn = Button("BgmOn");
			setting.BgmOff = Button("BgmOff");
			setting.soundPointer = Sprite("soundPointer", 0, "pointer");
			setting.bgmPointer = Sprite("bgmPointer", 0, "pointer");
			setting.b_Goback = Button("b_Goback");
		}
		else if (scene == "Splash")
			Make("Splash").AddComponent<loadlevel>();
		else if (scene == "LoadLevelScene")
		{
			Make("LoadLevel").AddComponent<JSON>();
			Advertisement(2);
		}
		else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out level))
		{
			Make("StopCube").AddComponent<StopCube>();
			var stop = Make("stop").AddComponent<tk2dUIToggleButton>();
			// The toggle is switched on before any script subscribes to OnToggle, so no event is
			// raised.
			stop.IsOn = true;
			var pause = Make("StopMenu");
			var menu = pause.AddComponent<StopMenu>();
			menu.continueButton = Button("continue", pause);
			menu.chooseButton = Button("choose", pause);
			menu.retryButton = Button("retry", pause);
			menu.backButton = Button("back", pause);
			menu.textSprite = Sprite("text", 0, "pause");
			// The sprite is made at the root and then moved under the pause object, because Sprite
			// takes no parent.
			menu.textSprite.transform.parent = pause.transform;
			menu.stopButton = stop;
			var tutorial = Make("tutorial");
			var widgets = tutorial.AddComponent<DisplayWidgetsControl>();
			widgets.widgets = Enumerable.Range(0, 5).Select(i => Make("widget" + i, tutorial)).ToArray();
			widgets.buttons = Enumerable.Range(0, 5).Select(i => Button("button" + i, tutorial)).ToArray();
			Advertisement(0);
			var ancestor = Make("adRoot");
			// Each name is made under the one before it, so the chain runs adRoot, adCamera,
			// adAnchor, adPanel and ends with the banner.
			foreach (var name in new[] { "adCamera", "adAnchor", "adPanel" }) ancestor = Make(name, ancestor);
			Make("banner", ancestor).AddComponent<houseadnew>().tempmat = new Material { name = "tempmat" };
			Make("sdkTest").AddComponent<sdkTest>();
		}
		else if (scene != "Help")
			Debug.Log("no scene " + scene + ": the scenes are StartSurface, ChooseLevel, Setting, Help, Splash, LoadLevelScene, Level<N>");
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0)
	{
		var g = new GameObject(name);
		// A null parent makes the object a root. Otherwise x is a local offset, and
		// Transform.position adds the parents' positions to it.
		g.transform.parent = parent == null ? null : parent.transform;
		g.transform.localPosition = new Vector3(x, 0, 0);
		return g;
	}

	static tk2dUIItem Button(string name, GameObject parent = null) { return Make(name, parent).AddComponent<tk2dUIItem>(); }

	static tk2dSprite Sprite(string name, int spriteId, params string[] spriteNames)
	{
		var sprite = Make(name).AddComponent<tk2dSprite>();
		sprite.spriteNames = spriteNames;
		// spriteId indexes spriteNames, which GetSpriteIdByName searches with Array.IndexOf.
		sprite.spriteId = spriteId;
		return sprite;
	}

	static void Advertisement(int loadtype) { Make("advertisement").AddComponent<advertisement>().loadtype = loadtype; }
}
