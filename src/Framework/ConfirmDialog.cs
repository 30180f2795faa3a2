using System;
using UnityEngine;

/// <summary>
/// A yes/no question. Its buttons, named "Yes" and "No", carry TouchReporters that send
/// OnSelectYesOrNo here; the answer goes to onSelect and the dialog closes.
/// </summary>
public class ConfirmDialog : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel yesLabel;
	public UILabel noLabel;

	public event Action<bool> onSelect = delegate { };

	public string title { set { titleLabel.text = value; } }
	public string body { set { bodyLabel.text = value; } }
	public string yes { set { yesLabel.text = value; } }
	public string no { set { noLabel.text = value; } }

	public void OnSelectYesOrNo(TouchReporter.ClickArgs args) {
		onSelect(args.sender.name == "Yes");
		Destroy(gameObject);
	}
}
