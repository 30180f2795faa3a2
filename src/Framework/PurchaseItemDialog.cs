using System;
using UnityEngine;

/// <summary>
/// Offers a product with its price. Its buttons, named "Yes" and "No", carry TouchReporters that
/// send OnSelectYesOrNo here; the answer goes to onSelect, whose handler closes the dialog.
/// </summary>
public class PurchaseItemDialog : MonoBehaviour {
	public UILabel titleLabel;
	public UILabel bodyLabel;
	public UILabel priceLabel;
	public UILabel yesLabel;
	public UILabel noLabel;

	public event Action<bool> onSelect = delegate { };

	public string title { set { titleLabel.text = value; } }
	public string body { set { bodyLabel.text = value; } }
	public string price { set { priceLabel.text = value; } }
	public string yes { set { yesLabel.text = value; } }
	public string no { set { noLabel.text = value; } }

	public void OnSelectYesOrNo(TouchReporter.ClickArgs args) {
		onSelect(args.sender.name == "Yes");
	}

	public void Close() {
		Destroy(gameObject);
	}
}
