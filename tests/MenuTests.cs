/*
 * Plays the start menu, level chooser and settings scenes through the shared Play commands and
 * checks sounds, scene loads, printed lines, page positions and saved settings. The bool overload
 * of Start marks an Android run, which is the only way the Escape key acts. Page positions step by
 * 3 units: 0, -3 and -6 for the first, second and last page. Saved values are read through
 * PlayerPrefs.Saved, so a test can tell stored settings from the in-memory GameData ones.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void StartGameWithSoundPlaysTheClickAndLoadsAfterIt()
	{
		// With default settings the click plays the button's own audio, and the scene load waits
		// for it: still StartSurface at 1.46 s, ChooseLevel by 1.50 s.
		Start("StartSurface", "click b_StartGame");
		Assert.False(Camera.main.audio.isPlaying);
		Assert.True(Find("b_StartGame").audio.isPlaying);
		Run("wait 1.46");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Run("wait 0.04");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void StartGameWithSoundOffLoadsAtOnce()
	{
		// Per the settings test, a saved SoundValue of 1 means sound off, so there is no click to
		// wait for.
		PlayerPrefs.SetFloat("SoundValue", 1);
		Start("StartSurface", "click b_StartGame", "wait 0.02");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesBoxGrowsToFullSize()
	{
		// At 0.7 s the box is mid-grow (0.5 to 0.99) and full size by 0.8 s.
		Start("StartSurface", "wait 0.7");
		Assert.InRange(Find("b_Moregames").localScale.x, 0.5f, 0.99f);
		Run("wait 0.1");
		Assert.Equal(1, Find("b_Moregames").localScale.x);
	}

	[Theory]
	[InlineData("b_Setting", "load scene Setting")]
	[InlineData("b_Help", "load scene Help")]
	[InlineData("b_Rate", "Grade: delete All")]
	[InlineData("b_Moregames", "MoreGame")]
	[InlineData("b_Quit", "quit")]
	public void MenuButtonsDoTheirJob(string button, string printed)
	{
		Start("StartSurface", "click " + button);
		// The newline makes each expected text end a printed line.
		Assert.Contains(printed + "\n", output.ToString());
	}

	[Fact]
	public void EscapeQuitsOnAndroidOnly()
	{
		Start("StartSurface", "key Escape");
		Assert.False(Application.quit);
		// The same key quits only when Start is given the Android flag.
		Start("StartSurface", true, "key Escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void FlickTurnsOnePageAndTheDotsFollow()
	{
		// A quick flick from 400 to 100 moves one page left to -3 and lights dot1; a longer flick
		// from 600 to 200 also moves just one page.
		Start("ChooseLevel", "down 400", "move 100", "up 100", "wait 0.2");
		Assert.Equal(-3, Find("pagesParent").position.x);
		Assert.Equal(1, Find("dot1").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(0, Find("dot0").GetComponent<tk2dSprite>().spriteId);
		Start("ChooseLevel", "down 600", "move 200", "up 200", "wait 0.2");
		Assert.Equal(-3, Find("pagesParent").position.x);
	}

	[Fact]
	public void FlicksStopAtTheFirstAndLastPage()
	{
		// A rightward flick on the first page stays at 0; three leftward flicks stop at -6, and
		// one rightward flick returns to -3.
		Start("ChooseLevel", "down 100", "move 400", "up 400", "wait 0.2");
		Assert.Equal(0, Find("pagesParent").position.x);
		for (int i = 0; i < 3; i++) Run("down 400", "move 100", "up 100", "wait 0.2");
		Assert.Equal(-6, Find("pagesParent").position.x);
		Run("down 100", "move 400", "up 400", "wait 0.2");
		Assert.Equal(-3, Find("pagesParent").position.x);
	}

	[Fact]
	public void SlowDragSnapsToTheNearestPageAtOnce()
	{
		// Holding 0.5 s before release makes a slow drag, which lands on -3 with no wait after the
		// release.
		Start("ChooseLevel", "down 500", "move 100", "wait 0.5", "up 100");
		Assert.Equal(-3, Find("pagesParent").position.x);
	}

	[Theory]
	[InlineData("ChooseLevel")]
	[InlineData("Setting")]
	public void BackAndAndroidEscapeGoToTheMenu(string scene)
	{
		// Without the Android flag Escape leaves the scene as it is.
		Start(scene, "key Escape");
		Assert.Equal(scene, Application.loadedLevelName);
		Start(scene, true, "key Escape");
		Assert.Equal("StartSurface", Application.loadedLevelName);
		Start(scene, "click b_Goback");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsTurnThePointersMuteAndSave()
	{
		Start("Setting", "click soundOff", "click BgmOff");
		// Off turns the pointer to 225 degrees and on back to 0; off is saved as "1" and on as
		// "2".
		Assert.Equal(225, Find("soundPointer").localRotation.eulerAngles.z);
		Assert.True(Camera.main.audio.mute);
		Assert.Equal("1", PlayerPrefs.Saved()["SoundValue"]);
		Assert.Equal("1", PlayerPrefs.Saved()["BgmValue"]);
		Run("click soundOn", "click BgmOn");
		Assert.Equal(0, Find("soundPointer").localRotation.eulerAngles.z);
		Assert.False(Camera.main.audio.mute);
		Assert.Equal("2", PlayerPrefs.Saved()["SoundValue"]);
		Assert.Equal("2", PlayerPrefs.Saved()["BgmValue"]);
	}

	[Fact]
	public void SavedSettingsAreReadByTheMenuAfterARestart()
	{
		Start("Setting", "click soundOff", "click BgmOff");
		// The in-memory flags are set back to on, so the mute and 225 degree pointers below can
		// only come from the saved values read on restart.
		GameData.SetSound(true);
		GameData.isOnBgm = true;
		Start("StartSurface", "wait 0.02");
		Assert.True(Camera.main.audio.mute);
		Run("click b_Setting", "wait 0.02");
		Assert.Equal(225, Find("soundPointer").localRotation.eulerAngles.z);
		Assert.Equal(225, Find("bgmPointer").localRotation.eulerAngles.z);
	}
}
