/*
 * Offers the ads dialog when the checks pass. The hero must be level 3 or higher, the experience
 * controls must be touchable and hold a nonzero value, and at least an hour must have passed since
 * the stored start point. It then waits for other dialogs to close and opens the dialog only on
 * the home field with no enemies present.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System;

public class UnityAdsDialogOn : MonoBehaviour {


	/// <summary>
	/// Measured in seconds, so the dialog needs 3600 s, which is one hour.
	/// </summary>
	private const int AFTER_TIME = 3600;

 
	[SerializeField]
	private UnityEngine.GameObject _UnityAdsDialog;
	[SerializeField]
	private UnityEngine.GameObject _UnityAdsRemote;

	
	//timecheckを行う。
	public void CheckStart()
	{
		
		if( FirstCheck () &&  TimeCheck () != false)
		{
			// Stops any earlier wait, so repeated checks leave only one pending coroutine.
			StopAllCoroutines();
			StartCoroutine ( CheckWait() );
		}
		
	}
	
	private bool FirstCheck()
	{


		if(Models.Get<HeroModel>().level < 3 || ExpControlCenter.cantTouch || Linker.Get<ExpControlCenter>().ExpValue == 0)
		{
			return(false); // 条件を満たしていない。
		}
		return (true); // 条件を満たしている
	}
	
	// timeの計算後
	private bool TimeCheck()
	{

		// Rounded down to whole seconds. A gap of 3599.9 s gives 3599 and fails the check.
		TimeSpan ts = DateTime.UtcNow - Models.Get<UnityAdsDialogControl>().StartTimePoint;
		int result = (int)System.Math.Floor( ts.TotalSeconds);
			return(result >= AFTER_TIME);
	}

	IEnumerator CheckWait()
	{
		//ダイアログが完全に閉じるのを待つため
		yield return new WaitForSeconds(1.0f);

		// Polls every frame until the root dialog count drops to zero.
		while(Linker.Get<AppDialogs>().root.dialogCount > 0)
		{
			yield return null;
		}
		
		ShowIfEnemiesZero();
		
	}


	// ここでEnemyの中身を見つける。
	private bool ShowIfEnemiesZero()
	{//タグを付けて判別する

		FieldEnemyCache[] enemies= Linker.Get<Enemies>().ReadEnemyCaches().ToArray();

		if(enemies.Length == 0)
		{
			GameObject HomeField = GameObject.FindGameObjectWithTag("Home");
			
			if(  HomeField !=null )
			{
				this.OpenDialog();
				return (true);
			}
		}
		return (false);
	}
	private void OpenDialog()
	{
		GameObject UnityAdsDialog = Instantiate(_UnityAdsDialog) as  GameObject;
		UnityAdsDialog.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
		// Scaled to 0.7 of its prefab size.
		UnityAdsDialog.transform.localScale = Vector3.one *0.7f;
		UnityAdsDialog.transform.localPosition = Vector3.zero;
	}

}
