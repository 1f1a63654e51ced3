using UnityEngine;

/// <summary>
/// State that the scenes share: the settings as the main menu reads them, the platform, the level
/// to play and whether it is paused.
/// </summary>
public class GameData {
	public static GameObject loadingPlayerPrefs;
	public static bool isOnSound = true;
	public static float soundValue = 1;
	public static bool isOnBgm = true;
	public static float bgmValue = 1;
	public static bool isPC = true;
	public static bool isEnglishVersion;
	public static int currentLevel = 1;
	public static bool isStop;

	public static void SetSound(bool isOn) {
		isOnSound = isOn;
	}

	// Clears the state of the level being played.
	public static void Reset() {
		isStop = false;
	}
}
