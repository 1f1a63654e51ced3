/*
 * Reads the current level from GameData, waits two seconds, then loads the scene named "Level"
 * plus that number; a second coroutine saves downloaded bytes to persistent storage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class JSON : MonoBehaviour {

	public string carName;
	public int level ;
	string mLevelName;
	// Use this for initialization
	IEnumerator Start () {
		level = GameData.currentLevel;
		// For example, level 3 gives "Level3", which serves as both the scene name and the saved
		// file name.
		mLevelName = "Level" + level.ToString();
		yield return new WaitForSeconds(2);
		Application.LoadLevel(mLevelName);
	}
	IEnumerator loadJson(string filepath){
		WWW www = new WWW(filepath);
		yield return www;
		byte[] datas = www.bytes;
		Debug.Log(filepath);
		File.WriteAllBytes(Application.persistentDataPath +"/" + 
			mLevelName
			, datas);
	}
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
	{
	}
}
