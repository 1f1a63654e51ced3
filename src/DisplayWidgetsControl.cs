/*
 * Shows a sequence of tutorial widgets once, tracked by the PlayerPrefs key "Display". Each button
 * in order hides its widget at once and scales the next one up over half a second. The camera-view
 * button removes the whole object. Button i must match widget i, and the arrays need at least five
 * entries each.
 */
using UnityEngine;

public class DisplayWidgetsControl : MonoBehaviour {
	
	public GameObject[] widgets;
	public tk2dUIItem[] buttons;
	float time = 0.5f;
	
	void OnEnable() {
	
		this.buttons[0].OnClick += this.OnClickWheel;
		this.buttons[1].OnClick += this.OnClickAccelerator;
		this.buttons[2].OnClick += this.OnClickBrake;
		this.buttons[3].OnClick += this.OnClickShiftKnob;
		this.buttons[4].OnClick += this.OnClickCameraView;
		
	}
	
	void OnDisable() {

		this.buttons[0].OnClick -= this.OnClickWheel;
		this.buttons[1].OnClick -= this.OnClickAccelerator;
		this.buttons[2].OnClick -= this.OnClickBrake;
		this.buttons[3].OnClick -= this.OnClickShiftKnob;
		this.buttons[4].OnClick -= this.OnClickCameraView;
		
	}

	// Use this for initialization
	void Start () {
		// Once the key holds 1, later runs destroy the tutorial. The first run stores 1 so that it
		// is never shown again.
		if (PlayerPrefs.GetInt ( "Display" ,-1)  ==1 ) {
			Destroy(this.gameObject);
		} else {
			PlayerPrefs.SetInt ("Display", 1);
		}
		// Index 0 is left at full size so the first widget is the only one visible at start.
		for(int i = 1; i < this.widgets.Length; i ++)
		{
			this.widgets[i].transform.localScale = new Vector3(0,0,0);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	void OnGUI(){

	}
	
	private void OnClickWheel()
	{
		this.widgets[0].transform.localScale = new Vector3(0,0,0);
		// Scaling from zero to one makes the next widget grow into view.
		iTween.ScaleTo(this.widgets[1], new Vector3(1, 1, 1), time);
	}
	
	private void OnClickAccelerator()
	{
		this.widgets[1].transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(this.widgets[2], new Vector3(1, 1, 1), time);
	}
	
	private void OnClickBrake()
	{
		this.widgets[2].transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(this.widgets[3], new Vector3(1, 1, 1), time);
	}
	
	private void OnClickShiftKnob()
	{
		this.widgets[3].transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(this.widgets[4], new Vector3(1, 1, 1), time);
	}
	
	private void OnClickCameraView()
	{
		// Destroying the object ends the sequence.
		Destroy(this.gameObject);
	}
	
	private void OnClickParkingSpace()
	{
		Destroy(this.gameObject);
	}
}
