using UnityEngine;

/// <summary>
/// The field's LINE button: a tap opens the LINE page set on it.
/// </summary>
public class LineButton : MonoBehaviour {
	[SerializeField]
	string url;

	void OnClick()
	{
		Application.OpenURL(url);
	}
}
