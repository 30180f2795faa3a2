/*
 * Shows named banner states via StateManager only while ZucksAds is active; hiding restores the
 * default state.
 */
using UnityEngine;

public class ZucksBanners : MonoBehaviour {
	#region inspector
	[SerializeField]
	StateManager _stateManager;
	#endregion
	
	public GameObject Show ( string name ) {
		if( !Linker.Get<ZucksAds>().isActive ) return null;
		
		Debug.LogError("_zucks status name "+name);
		return _stateManager.ChangeState( name, null );
	}
	
	public GameObject Hide () {
		// Captured first so the caller receives the state being hidden.
		var ret = _stateManager.current;
		
		_stateManager.ChangeState( _stateManager.defaultState, null );
		
		return ret;
	}
} //class
