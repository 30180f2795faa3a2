/*
 * Switches a banner and a StateManager together.
 */
using UnityEngine;

public class ImobleBannerSwitchControl : MonoBehaviour {

	[SerializeField]
	private StateManager _stateManager;
	
	[SerializeField]
	private GameObject banner;
	
	/// <summary>
	/// Shows the banner first, then returns whatever ChangeState gives for the named state.
	/// </summary>
	public GameObject Show( string name )
	{
		//nameでステートに該当するものを呼び出す。戻り値は切り替え元のobjectを返す。							
		//デフォではimobelInterstatial;　戻りはバナーが返ってくる。
		banner.GetComponent<imobleBannerControl>().Show();
		return( _stateManager.ChangeState( name ) );
}
	
	/// <summary>
	/// Returns null with no state change when the banner is already inactive. Otherwise it hides
	/// the banner, resets to the default state and returns the state that was active before.
	/// </summary>
	public GameObject Hide()
	{
		if (banner.activeSelf == false) {
		
			return(null);
		}

		banner.GetComponent<imobleBannerControl>().Hide();
		
		GameObject current = _stateManager.current;
		_stateManager.ChangeState( _stateManager.defaultState );
		
		return current;
	}
}
