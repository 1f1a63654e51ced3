// Stand-in of the AdMob plug-in: there is no ad service here. It keeps and prints what it is asked
// to show; nothing is shown.
using UnityEngine;

public class AdmobAd
{
	public enum BannerAdType { Banner, SmartBanner }
	public enum AdLayout { Bottom }

	static AdmobAd instance = new AdmobAd();

	public string adUnitId, banner;
	public bool interstitialLoaded;
	public int bannersDestroyed;

	public static AdmobAd Instance() { return instance; }

	public void Init(string adUnitId)
	{
		this.adUnitId = adUnitId;
		Debug.Log("AdmobAd Init");
	}

	public void LoadBannerAd(BannerAdType type, AdLayout layout, bool hide)
	{
		banner = type + " " + layout;
		Debug.Log("AdmobAd banner " + banner);
	}

	public void DestroyBannerAd()
	{
		banner = null;
		bannersDestroyed++;
		Debug.Log("AdmobAd banner removed");
	}

	public void LoadInterstitialAd()
	{
		interstitialLoaded = true;
		Debug.Log("AdmobAd interstitial loaded");
	}
}
