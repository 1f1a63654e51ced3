using UnityEngine;

public class sdkTest : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// OnGUI can run several times a frame, creating new Java handles on each call. It only works
	/// on Android.
	/// </summary>
	void OnGUI(){
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
}
