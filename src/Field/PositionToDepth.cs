using UnityEngine;

/// <summary>
/// Draws the widget in front of the ones standing higher on the field: its depth is baseDepth less
/// the target's local y, refreshed every frame while enabled.
/// </summary>
public class PositionToDepth : MonoBehaviour {
	public Transform target;
	const int baseDepth = 1000;

	UIWidget _widget;

	void Awake()
	{
		_widget = GetComponent<UIWidget>();
	}

	void Update()
	{
		Refresh();
	}

	public void Refresh()
	{
		_widget.depth = baseDepth - Mathf.RoundToInt(target.localPosition.y);
	}
}
