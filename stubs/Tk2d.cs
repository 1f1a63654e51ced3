// Stand-in of the tk2d UI toolkit's button, sprite and toggle button. Nothing is drawn; the host
// clicks the buttons.
using System;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnClick;

	public void SimulateClick() { if (OnClick != null) OnClick(); }
}

public class tk2dSprite : MonoBehaviour
{
	public string[] spriteNames = new string[0];
	public int spriteId;

	public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dUIToggleButton : MonoBehaviour
{
	bool isOn;

	public event Action<tk2dUIToggleButton> OnToggle;

	public bool IsOn
	{
		get { return isOn; }
		set
		{
			if (isOn == value) return;
			isOn = value;
			if (OnToggle != null) OnToggle(this);
		}
	}
}
