/*
 * Survives scene loads, requests ad settings from WebSetting and reports isActive only once an
 * active "ad" response arrives; resuming from pause re-runs PluginUpdate, which does nothing until
 * then.
 */
using UnityEngine;

public class ZucksAds : MonoBehaviour {
	bool _isRemoteActive;
	bool _isInitialized;
	
	public bool isActive{ get{ return _isInitialized; } }
	
	void Start () {
		name = "Zucks";

		DontDestroyOnLoad( gameObject );
		
		var setting = Linker.Get<WebSetting>();
		// Subscribed before the request so a response raised during the call still reaches Enable.
		setting.onRequested += Enable;
		setting.AdSettingRequest();
	}
	
	void Enable ( object sender, WebSetting.RequestedEventArgs args ) {
		if( !gameObject.activeInHierarchy ) return;
		
		if( args.type != WebSetting.type.ad ) return;
		if( !args.active ) return;
		
		_isRemoteActive = true;
		PluginUpdate();
	}
	
	void OnDestroy () {
		var setting = Linker.Get<WebSetting>();
		if( setting ) setting.onRequested -= Enable;
	}

	void OnApplicationPause ( bool pause ) {
		if( !pause ) PluginUpdate();
	}

	void PluginUpdate () {
		if( !_isRemoteActive ) return;
		_isInitialized = true;
	}
} //class
