using UnityEngine;

public class imobileTextControl : imobileBase {
#if UNITY_ANDROID
	const string spotId = "YOUR_TEXT_SPOT_ID";
#elif UNITY_IPHONE
	const string spotId = "";
#endif

	[SerializeField]
	bool autoShow = false;

	void Start ()
	{

	}
	
	public void Show()
	{

	}
}
