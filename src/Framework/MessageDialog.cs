using UnityEngine;

/// <summary>
/// A message with one button; the button's TouchReporter sends OnClickButton here and the dialog
/// closes.
/// </summary>
public class MessageDialog : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel buttonLabel;

	public string title { set { titleLabel.text = value; } }
	public string body { set { bodyLabel.text = value; } }
	public string button { set { buttonLabel.text = value; } }

	public void OnClickButton(TouchReporter.ClickArgs args) {
		Destroy(gameObject);
	}
}
