using UnityEngine;

/// <summary>
/// A balloon of an icon and a text shown at a UI anchor.
/// </summary>
public class UIBallon : MonoBehaviour
{
	public UIAnchor anchor;
	public string icon;
	public string text;

	public void Show(UIAnchor anchor, string icon, string text, Vector2 offset, Vector2 move, float time)
	{
		this.anchor = anchor;
		this.icon = icon;
		this.text = text;
		Debug.Log("balloon " + icon + " " + text + " at " + anchor.gameObject.name);
	}
}
