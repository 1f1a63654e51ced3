/*
 * Pause menu driven by a toggle button: toggling off shows the menu and sets GameData.isStop, and
 * toggling on hides it and clears the flag. Start hides the menu at zero scale and deactivates it.
 * The back and choose-level handlers live in OnEnable, so they are removed while the menu is
 * hidden. The continue, retry and toggle handlers are attached once in Start and stay attached.
 */
using UnityEngine;

public class StopMenu : MonoBehaviour {

    public tk2dUIItem    continueButton;
    public tk2dUIItem    chooseButton;
    public tk2dUIItem    retryButton;
    public tk2dUIItem    backButton;
    public tk2dSprite   textSprite;
    public tk2dUIToggleButton stopButton;

    private void OnEnable()
    {
        backButton.OnClick += LoadStartSurface;
        chooseButton.OnClick += LoadChooseLevel;
    }
    private void OnDisable()
    {
        backButton.OnClick -= LoadStartSurface;
        chooseButton.OnClick -= LoadChooseLevel;
    }

    void ContinueGame()
    {
        // Setting the toggle on is the state that OnStopToggle maps to Hide.
        stopButton.IsOn = true;
    }

    void LoadChooseLevel()
    {
        Application.LoadLevel("ChooseLevel");

    }

    void LoadStartSurface()
    {
        Application.LoadLevel("StartSurface");

    }

    void Grade()
    {

    }

    void MoreGame()
    {

    }
	void Start () {
        continueButton.OnClick += ContinueGame;
        retryButton.OnClick += OnReset;
        stopButton.OnToggle += OnStopToggle;
        gameObject.transform.localScale = new Vector3(0, 0, 1);
        gameObject.active = false;
	}

    void Update()
    {
    }
    void OnStopToggle(tk2dUIToggleButton toggle)
    {
        if (toggle.IsOn)
            Hide();
        else
            Show();
    }
    void OnReset()
    {
        // GameData is reset before the reload, so the replayed level starts with fresh shared
        // state.
        GameData.Reset();
        Application.LoadLevel(Application.loadedLevelName);
    }

    public void Show()
    {       

        gameObject.active = true; 
        
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        GameData.isStop = true;

        // The tween is named so that Hide can stop it by that name.
        iTween.ScaleTo(gameObject, iTween.Hash("name", "stopmenu", "time", 0.3, "x", 1, "y", 1, "EaseType", "easeOutBack"));

    }
    public void Hide()
    {
        // Stopping the tween first keeps an unfinished scale-up from overwriting the zero scale
        // set on the next line.
        iTween.StopByName("stopmenu");
        gameObject.transform.localScale = new Vector3(0, 0, 1);
        GameData.isStop = false;
        gameObject.active = false;
    }

    

}
