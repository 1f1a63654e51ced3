/*
 * Drives scenes through the shared Play commands and checks the ad state they leave behind: the
 * AdmobAd singleton's banner, interstitial and destroy counters, the default-orientation helper on
 * the advertisement component, and the house ad fetched from HouseAdServer. The singleton outlives
 * each Start, so a test can compare its fields before and after a scene change or a wait. Device
 * fields set here stay set until the next test's Play constructor resets them.
 */
using com.unity3d.player;
using UnityEngine;
using Xunit;

public class AdTests : Play
{
	[Fact]
	public void AdmobBannerAndInterstitialFollowTheScene()
	{
		var ad = AdmobAd.Instance();
		Start("StartSurface", "wait 0.02");
		Assert.Equal("Banner Bottom", ad.banner);
		// After the "device 0 2" command the banner is expected to switch to the SmartBanner form.
		Start("StartSurface", "device 0 2");
		Assert.Equal("SmartBanner Bottom", ad.banner);
		Start("ChooseLevel", "wait 0.02");
		Assert.Null(ad.banner);
		// The flag is cleared first because the singleton keeps it from earlier scenes, so only
		// LoadLevelScene can set it again.
		ad.interstitialLoaded = false;
		Start("LoadLevelScene", "wait 0.02");
		Assert.True(ad.interstitialLoaded);
	}

	[Fact]
	public void LevelRemovesTheBannerAtOnceAndOnPortraitAgainEightSecondsLater()
	{
		var ad = AdmobAd.Instance();
		Start("StartSurface", "wait 0.02");
		Start("Level1", "wait 0.02");
		Assert.Null(ad.banner);
		int removed = ad.bannersDestroyed;
		// The count must not change by 7.96 s and must rise by 8.00 s, so the second removal falls
		// in that 0.04 s window.
		Run("wait 7.96");
		Assert.Equal(removed, ad.bannersDestroyed);
		Run("wait 0.04");
		Assert.True(ad.bannersDestroyed > removed);
		// After "device 0 2" and 8.1 s, one more second must bring no further removal.
		Start("Level1", "device 0 2", "wait 8.1");
		removed = ad.bannersDestroyed;
		Run("wait 1");
		Assert.Equal(removed, ad.bannersDestroyed);
	}

	[Fact]
	public void NaturalOrientationIsLandscapeWhenRotationAndConfigurationDisagree()
	{
		// Each row is rotation, orientation, expected result: rotations 0 and 2 with orientation
		// 2, and rotations 1 and 3 with orientation 1, give 2; the other pairs give 0.
		int[,] cases = { { 0, 2, 2 }, { 2, 2, 2 }, { 1, 1, 2 }, { 3, 1, 2 }, { 0, 1, 0 }, { 2, 1, 0 }, { 1, 2, 0 }, { 3, 2, 0 }, { 0, 0, 0 } };
		for (int i = 0; i < cases.GetLength(0); i++)
		{
			Device.rotation = cases[i, 0];
			Device.orientation = cases[i, 1];
			Assert.Equal(cases[i, 2], new GameObject().AddComponent<advertisement>().GetDeviceDefaultOrientation());
		}
	}

	[Fact]
	public void HouseAdShowsTheServersBannerAndOpensItsLink()
	{
		Start("Level1", "wait 0.06");
		var banner = Find("banner");
		Assert.Equal("housead", banner.parent.parent.parent.parent.name);
		var texture = banner.GetComponent<UITexture>();
		Assert.Equal("tempmat", texture.material.name);
		Assert.Equal(HouseAdServer.Image(), texture.material.mainTexture.data);
		Run("click banner", "wait 0.02");
		Assert.Contains("open url http://ads.gamepublisher.example/landing?s=YOUR_BANNER_ID\n", output.ToString());
	}

	[Fact]
	public void HouseAdFailureIsPrintedAndTheLevelGoesOn()
	{
		Start("Level1");
		// The server stops after the scene starts but before the 0.06 s wait, so the fetch fails
		// while the stop toggle must still work.
		HouseAdServer.Stop();
		Run("wait 0.06", "click stop");
		Assert.Contains("failed", output.ToString());
		Assert.Null(Find("banner").GetComponent<UITexture>());
		Assert.True(GameData.isStop);
	}

	[Fact]
	public void SdkCheckReachesTheActivityEveryGuiFrame()
	{
		Start("Level1", "wait 0.1");
		// Passes only if no printed line during 0.1 s of GUI frames contains "Exception".
		Assert.DoesNotContain("Exception", output.ToString());
	}
}
