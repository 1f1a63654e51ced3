/*
 * Drives the settings screen's sound-effect and background-music switches, keeping the shared
 * GameData flags, the main camera's AudioSource and PlayerPrefs in step. Each on/off click handler
 * first updates the flag, then calls SetPointer to rotate the dial sprite (and, for music, to
 * apply mute and volume), then writes the result to PlayerPrefs. Handlers are attached in OnEnable
 * and removed in OnDisable, so a disabled screen receives no clicks. The Android back key returns
 * to the start scene.
 */
using UnityEngine;

public class SettingControl : MonoBehaviour {

    //sound
    public tk2dUIItem    soundOn;
    public tk2dUIItem    soundOff;
    public tk2dSprite   soundPointer;
    //bgm
    public tk2dUIItem    BgmOn;
    public tk2dUIItem    BgmOff;
    public tk2dSprite   bgmPointer;

    Vector2 begin;
	/// <summary>
	/// Both pointers are set from flags loaded earlier. Music volume is then forced to full (1)
	/// whatever was stored, so only the mute state carries between scenes.
	/// </summary>
	void Start () {
        SetPointer(true);
        SetPointer(false);

        GameData.bgmValue = 1;
        Camera.main.audio.mute = !GameData.isOnBgm;
        Camera.main.audio.volume = GameData.bgmValue;
	}

    private void OnEnable()
    {
        b_Goback.OnClick += StartSurface;

        soundOn.OnClick += SetSoundStateOn;
        soundOff.OnClick += SetSoundStateOff;

        BgmOn.OnClick += SetBGMStateOn;
        BgmOff.OnClick += SetBGMStateOff;
        
    }
    private void OnDisable()
    {
        b_Goback.OnClick -= StartSurface;

        soundOn.OnClick -= SetSoundStateOn;
        soundOff.OnClick -= SetSoundStateOff;

        BgmOn.OnClick -= SetBGMStateOn;
        BgmOff.OnClick -= SetBGMStateOff;
    }

    /// <summary>
    /// Only the Escape branch acts; the Menu key and touch checks do nothing.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Application.LoadLevel("StartSurface");
            }

            if(Input.GetKeyUp(KeyCode.Menu))
            {

            }

            if (Input.touchCount > 0)
            {

            }

        }
    }

    void OnGUI()
    { 
        

    }
    #region Function
    
    /// <summary>
    /// The pointer's rotation shows the state: 0 degrees when on, 225 degrees about z when off. The
    /// music branch also reapplies mute and volume, so every music change that goes through here
    /// updates the camera's audio.
    /// </summary>
    void SetPointer(bool isSound)
    {
        if (isSound)
        {
            if (GameData.isOnSound)
            {
                soundPointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                soundPointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 225));                
            }
        }
        else
        {
            if (GameData.isOnBgm)
            {
                bgmPointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                bgmPointer.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 225));
            }

            Camera.main.audio.mute = !GameData.isOnBgm;
            Camera.main.audio.volume = GameData.bgmValue;
        }
    }

    void IncreaseSound()
    {
        // if sound is off and add, turn the sound on
        if(!GameData.isOnSound)
            SetSoundState();

        // 2/2.5 is 0.8, and the 0.001 margin absorbs float drift from repeated 0.2 steps. A value
        // of 0.8 still rises to 1.0, but 1.0 does not rise further. The check above turns sound on
        // first if it was off.
        if (GameData.soundValue < 2.0f/2.5f + 0.001)
        {
            GameData.soundValue += 0.2f;
            SetPointer(true);
            SaveSoundSetting();
        }
    }
    void DecreaseSound()
    {
        if (!GameData.isOnSound)
            SetSoundState();


        // The value must exceed 0.4 to drop. For example, 0.6 goes to 0.4, and from 0.4 no further
        // step is taken.
        if (GameData.soundValue > 0.4)
        {
            GameData.soundValue -= 0.2f;
            SetPointer(true);
            SaveSoundSetting();
        }
    }

    void IncreaseBGM()
    {
        if (!GameData.isOnBgm)
            SetBGMState();

        if (GameData.bgmValue < 2.0f / 2.5f + 0.001)
        {
            GameData.bgmValue += 0.2f;
            SetPointer(false);
            Camera.main.audio.volume = GameData.bgmValue;
            SaveBgmSetting();
        }
        
    }
    void DecreaseBGM()
    {
        if (!GameData.isOnBgm)
            SetBGMState();

        if (GameData.bgmValue > 0.4)
        {
            GameData.bgmValue -= 0.2f;
            SetPointer(false);
            Camera.main.audio.volume = GameData.bgmValue;
            SaveBgmSetting();
        }
    }

    void SaveBgmSetting()
    {
        // Stores the value + 1 while on and the raw value while off; StartSurfaceControl reads
        // anything above 1.001 as on. Example: on at volume 1 saves 2, and off at volume 1 saves
        // 1, which reads back as off.
        if(GameData.isOnBgm)
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue + 1);
        else
            PlayerPrefs.SetFloat("BgmValue", GameData.bgmValue);
    }
    void SaveSoundSetting()
    {
        if (GameData.isOnSound)
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue + 1);
        else
            PlayerPrefs.SetFloat("SoundValue", GameData.soundValue);
    }

    void StartSurface()
    {
        Application.LoadLevel("StartSurface");
    }
    void SetSoundState()
    {
        // Flips the current flag. The Increase and Decrease paths call this only when sound is
        // off, so there it always turns sound on.
        GameData.SetSound(!GameData.isOnSound);
        SetPointer(true);
        SaveSoundSetting();
    }
    void SetSoundStateOn()
    {
        GameData.SetSound(true);
        SetPointer(true);
        SaveSoundSetting();
    }

    void SetSoundStateOff()
    {
        GameData.SetSound(false);
        SetPointer(true);
        SaveSoundSetting();
    }

    void SetBGMState()
    {
        // Music has no GameData setter on this path: the flag is written directly, and the
        // camera's mute follows it at once.
        GameData.isOnBgm = !GameData.isOnBgm;
        Camera.main.audio.mute = !GameData.isOnBgm;
        SetPointer(false);
        SaveBgmSetting();
    }
    void SetBGMStateOn()
    {
        GameData.isOnBgm = true;
        Camera.main.audio.mute = !GameData.isOnBgm;
        SetPointer(false);
        SaveBgmSetting();
    }
    void SetBGMStateOff()
    {
        GameData.isOnBgm = false;
        Camera.main.audio.mute = !GameData.isOnBgm;
        SetPointer(false);
        SaveBgmSetting();
    }
    #endregion
    /// <summary>
    /// Back button that loads the start scene; its click handler is attached in OnEnable along with
    /// the others.
    /// </summary>
    public tk2dUIItem b_Goback;
}
