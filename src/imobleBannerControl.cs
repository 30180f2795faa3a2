using UnityEngine;

public class imobleBannerControl : imobileBase {
#if UNITY_ANDROID
	const string spotId = "YOUR_BANNER_SPOT_ID";
#elif UNITY_IPHONE
	const string spotId = "";
#endif
	private int adViewId;
	void Start()
	{
	
		
	}
	
	public void Show()
	{

	}
	
	public void Hide()
	{
	}
}
