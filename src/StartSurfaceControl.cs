/*
 * Runs the start menu. On load it reads saved audio settings into GameData, applies music mute to
 * the main camera, and plays an opening animation on the more-games button. Each menu button's
 * click handler is attached in OnEnable and removed in OnDisable; most load another scene. Start
 * Game first plays a click sound when sound is on, and the Android back key quits.
 */
using UnityEngine;
using System.Collections;

public class StartSurfaceControl : MonoBehaviour {

    public tk2dUIItem b_StartGame;
    public tk2dUIItem b_Setting;
    public tk2dUIItem b_Help;
    public tk2dUIItem b_Rate;
    public tk2dUIItem b_Moregames;
    public tk2dUIItem b_Quit;

    public GameObject loadingPlayerPrefs;

    void Start()
    {
        // Stored in GameData before anything else, so code outside this scene can reach this
        // object.
        GameData.loadingPlayerPrefs = loadingPlayerPrefs;
        //read setting from the database
        ReadPlayerPrefs();
        StartCoroutine(ShowMovie());
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.Quit();
            }
        }
    }

    #region Function

    private void OnEnable()
    {
        b_StartGame.OnClick += StartGame;
        b_Setting.OnClick += Setting;
        b_Help.OnClick += OnHelp;
        b_Rate.OnClick += Rate;
        b_Moregames.OnClick += MoreGame;
        b_Quit.OnClick += Quit;
    }

    private void OnDisable()
    {
        b_StartGame.OnClick -= StartGame;
        b_Setting.OnClick -= Setting;
        b_Help.OnClick -= OnHelp;
        b_Rate.OnClick -= Rate;
        b_Moregames.OnClick -= MoreGame;
        b_Quit.OnClick -= Quit;
    }

    void StartGame()
    {
        // With sound on, the music stops and the button's own clip plays at the saved effect
        // volume. The 1.5 second wait lets it be heard before the scene changes.
        if (GameData.isOnSound)
        {
            Camera.main.audio.Stop();
            b_StartGame.audio.volume = GameData.soundValue;
            b_StartGame.audio.Play();
            StartCoroutine(WaitAndLoadChooseLevel(1.5f));
        }
        else
        {
            StartCoroutine(WaitAndLoadChooseLevel(0.0f));
        }
    }

    public IEnumerator WaitAndLoadChooseLevel(float sec)
    {
        yield return new WaitForSeconds(sec);
        Application.LoadLevel("ChooseLevel");
    }

    void MoreGame()
    {
        Debug.Log("MoreGame");
    }

    void Setting()
    {

        Application.LoadLevel("Setting");
        Debug.Log("Setting");
    }

    void OnHelp()
    {
        Debug.Log("Help");
        Application.LoadLevel("Help");
    }

    void Rate()
    {
        Debug.Log("Grade: delete All");
    }

    void Quit()
    {
        Application.Quit();
    }

    void ReadPlayerPrefs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            GameData.isPC = false;
        }

        if (Application.systemLanguage == SystemLanguage.English)
        {
            GameData.isEnglishVersion = true;
        }
        else
        {
            GameData.isEnglishVersion = true;
        }

        // A missing key yields 2, which counts as on. The 1.001 threshold matches SettingControl's
        // save format of value + 1 when on, so a stored 2 means on and a stored 1 or less means
        // off.
        float soundValue = PlayerPrefs.GetFloat("SoundValue", 2);
        if (soundValue > 1.001f)
        {
            GameData.isOnSound = true;
        }
        else
        {
            GameData.isOnSound = false;
        }
        // Only the on/off state is kept from the stored number; the effect volume restarts at 1.
        GameData.soundValue = 1;


        float bgmValue = PlayerPrefs.GetFloat("BgmValue", 2);
        if (bgmValue > 1.001f)
        {
            GameData.isOnBgm = true;
        }
        else
        {
            GameData.isOnBgm = false;
        }
        GameData.bgmValue = 1;

        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
    }

    private IEnumerator ShowMovie()
    {
        float m_time = 0.3f;
        // 0.3 times 2.5 gives the 0.75 passed to OpenBox.
        b_Moregames.GetComponent<StartSurfaceButtonControl>().OpenBox(m_time * 2.5f);

        yield return new WaitForSeconds(0f);
    }
    #endregion
}
