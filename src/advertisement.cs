/*
 * Drives AdMob ads according to loadtype. Values 0 and 3 remove the banner, 1 loads a bottom
 * banner whose type depends on the device's natural orientation, and any other value loads an
 * interstitial. On Android it reads the natural orientation through JNI calls to the current
 * activity.
 */
using UnityEngine;
using System.Collections;

public class advertisement : MonoBehaviour {
	
	/// <summary>
	/// These values match Android's Configuration.ORIENTATION_* and Surface.ROTATION_* constants,
	/// which lets them be compared directly with the values returned from Java.
	/// </summary>
	public static int ORIENTATION_PORTRAIT  = 1;
	public static int ORIENTATION_LANDSCAPE = 2;
	public static int ORIENTATION_UNDEFINED = 0;
	public static int ROTATION_0   = 0;
	public static int ROTATION_90  = 1;
	public static int ROTATION_180 = 2;
	public static int ROTATION_270 = 3;
	public static int PORTRAIT  = 0;
	public static int PORTRAIT_UPSIDEDOWN = 1;
	public static int LANDSCAPE = 2;
	public static int LANDSCAPE_LEFT = 3;

	public int loadtype;
	/// <summary>
	/// Static, so it is shared by every instance; Start increments it and then sets it to 0.
	/// </summary>
	public static int loadagain = -1;	
	private AndroidJavaObject mConfig;
	private AndroidJavaObject mWindowManager;
						
	void Start()
	{	
		print("ad counted");
		loadagain = loadagain + 1;
		print("ad loaded");
		AdmobAd.Instance().Init("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		if( loadtype == 0 ){
			AdmobAd.Instance().DestroyBannerAd();
		}else
		if( loadtype == 1 ){
			// Landscape devices get a SmartBanner and portrait devices a standard Banner.
			if( GetDeviceDefaultOrientation() == LANDSCAPE ){
				AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner,  AdmobAd.AdLayout.Bottom, false);
			}else{
				AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.Banner,  AdmobAd.AdLayout.Bottom, false);
			}			
		}else
		if( loadtype == 3 ){
			AdmobAd.Instance().DestroyBannerAd();				
		}else{
			AdmobAd.Instance().Init("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
			AdmobAd.Instance().LoadInterstitialAd();
		}			
		loadagain = 0;
	}
	
	void Update(){
		if( loadtype == 0 ){
			// While this holds, a new coroutine is started on every frame, and each one destroys
			// the banner 8 seconds after its start.
			if ( GetDeviceDefaultOrientation() == PORTRAIT ){
				StartCoroutine(DestroyBannerAfter(8f));
			}
		}
	}
	
	IEnumerator loadsecad(float delay) {
    	yield return new WaitForSeconds(delay);
        AdmobAd.Instance().Init("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		AdmobAd.Instance().LoadInterstitialAd();
  	}
	
	IEnumerator DestroyBannerAfter(float delay) {
    	yield return new WaitForSeconds(delay);
		AdmobAd.Instance().DestroyBannerAd();
  	}
	
/// <summary>
/// Returns only LANDSCAPE or PORTRAIT, never the other two constants.
/// </summary>
public int GetDeviceDefaultOrientation()
	{
		// The window manager and configuration are fetched on the first call and cached for later
		// calls.
		if (mWindowManager == null || mConfig == null ) 
		{
			using(AndroidJavaObject unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
				.GetStatic<AndroidJavaObject>("currentActivity")) 
			{
				mWindowManager = unityPlayer.Call<AndroidJavaObject>("getSystemService", "window");
				mConfig = unityPlayer.Call<AndroidJavaObject>("getResources").Call<AndroidJavaObject>("getConfiguration");
			}
		}
		int deviceRotation;
		using(AndroidJavaObject display = mWindowManager.Call<AndroidJavaObject>("getDefaultDisplay"))
			deviceRotation = display.Call<int>("getRotation");
		int configurationOrientation = mConfig.Get<int>("orientation");
 
		// A landscape configuration at rotation 0 or 180 means the device's natural orientation is
		// landscape, as on many tablets.
		if ( ( deviceRotation == ROTATION_0 || deviceRotation == ROTATION_180 ) && configurationOrientation == ORIENTATION_LANDSCAPE) {
			return LANDSCAPE;
		}
		// A portrait configuration at rotation 90 or 270 also means the unrotated device is
		// landscape.
		if ( ( deviceRotation == ROTATION_90 || deviceRotation == ROTATION_270 ) && configurationOrientation == ORIENTATION_PORTRAIT) {
			return LANDSCAPE;
		}
 
		return PORTRAIT;
	}

}
