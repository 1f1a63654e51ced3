using UnityEngine;

/// <summary>
/// The more-games box of the main menu.
/// </summary>
public class StartSurfaceButtonControl : MonoBehaviour {

	// Grows the box from nothing to full size over time seconds.
	public void OpenBox(float time) {
		this.transform.localScale = new Vector3(0, 0, 0);
		iTween.ScaleTo(this.gameObject, new Vector3(1, 1, 1), time);
	}
}
