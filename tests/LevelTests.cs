/*
 * Plays the splash, tutorial, parking cube and pause menu through the shared Play commands and
 * checks scene names, widget scales and static GameData. Since GameData is static and tests run
 * one at a time, a test that changes it sets it back. Each test gets fresh saved settings from
 * Play, so state that survives a Start in one test does not reach the next.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void SplashLoadsTheLoadingSceneThenTheCurrentLevel()
	{
		GameData.currentLevel = 3;
		// Splash holds for 3 s, LoadLevelScene is loaded by 3.02 s, and Level3 by 5.04 s,
		// following currentLevel.
		Start("Splash", "wait 3");
		Assert.Equal("Splash", Application.loadedLevelName);
		Run("wait 0.02");
		Assert.Equal("LoadLevelScene", Application.loadedLevelName);
		Run("wait 2.02");
		Assert.Equal("Level3", Application.loadedLevelName);
		// Restores the default level so later tests do not start from Level3.
		GameData.currentLevel = 1;
	}

	[Fact]
	public void TutorialShowsOneWidgetAtATimeAndOnlyOnce()
	{
		Start("Level1", "wait 0.02");
		Assert.Equal(1, Find("widget0").localScale.x);
		Assert.Equal(0, Find("widget1").localScale.x);
		for (int i = 0; i < 4; i++)
		{
			// For each button i, after 0.26 s widget i is hidden and widget i+1 is mid-grow (scale
			// 0.5 to 0.99); 0.24 s later it is full size.
			Run("click button" + i, "wait 0.26");
			Assert.Equal(0, Find("widget" + i).localScale.x);
			Assert.InRange(Find("widget" + (i + 1)).localScale.x, 0.5f, 0.99f);
			Run("wait 0.24");
			Assert.Equal(1, Find("widget" + (i + 1)).localScale.x);
		}
		Run("click button4");
		Assert.Null(GameObject.Find("tutorial"));
		// Restarting Level1 within the same test must not bring the tutorial back, so its seen
		// state survives the reload.
		Start("Level1", "wait 0.02");
		Assert.Null(GameObject.Find("tutorial"));
	}

	[Theory]
	[InlineData("Car")]
	[InlineData("Carrier")]
	[InlineData("Truck")]
	public void ParkingTimeGrowsWhileInsideAndResetsOnLeaving(string body)
	{
		Start("Level1", "enter " + body, "wait 1");
		var cube = GameObject.Find("StopCube").GetComponent<StopCube>();
		// After 1 s inside, time is within 0.98 to 1.04, allowing for frame steps.
		Assert.InRange(cube.time, 0.98f, 1.04f);
		Assert.Equal(body, cube.hitObject.name);
		Run("exit " + body);
		Assert.Equal(0, cube.time);
	}

	[Fact]
	public void OtherBodiesAreNotCounted()
	{
		// A body named Bike neither starts the timer nor becomes hitObject.
		Start("Level1", "enter Bike", "wait 1");
		var cube = GameObject.Find("StopCube").GetComponent<StopCube>();
		Assert.Equal(0, cube.time);
		Assert.Null(cube.hitObject);
	}

	[Fact]
	public void StopToggleShowsThePauseMenuAndItsButtonsWork()
	{
		Start("Level1");
		var menu = GameObject.Find("StopMenu");
		Run("wait 0.02");
		Assert.False(menu.active);
		// At 0.02 s the menu is inactive and scaled to 0.
		Assert.Equal(0, menu.transform.localScale.x);
		Run("click stop");
		Assert.True(menu.active && GameData.isStop);
		Assert.Equal(1, menu.transform.localScale.x);
		Run("click continue");
		Assert.False(menu.active || GameData.isStop);
		// After continue, the toggle reads on again.
		Assert.True(GameObject.Find("stop").GetComponent<tk2dUIToggleButton>().IsOn);
		// Retry reloads Level1, so StopMenu is a new object and isStop is cleared.
		Run("click stop", "click retry");
		Assert.False(GameData.isStop);
		Assert.NotSame(menu, GameObject.Find("StopMenu"));
		Assert.Equal("Level1", Application.loadedLevelName);
		// The wait lets the reloaded scene start before the next clicks.
		Run("wait 0.02", "click stop", "click choose");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
		Start("Level1", "wait 0.02", "click stop", "click back");
		Assert.Equal("StartSurface", Application.loadedLevelName);
	}
}
