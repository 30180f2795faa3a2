using UnityEngine;

public class imobelInterstitialControl : imobileBase {
#if UNITY_ANDROID
		const string spotId = "YOUR_INTERSTITIAL_SPOT_ID";
#elif UNITY_IPHONE
		const string spotId = "";
#endif
	void Start()
	{

		
	}

	public void Show()
	{

	}
}
