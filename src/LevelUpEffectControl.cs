/*
 * Runs a level-up effect. Start spawns the LevelSE object. LevelUpSpriteClear fades levelUpAlpha
 * from 1 to 0. DeleteLevelObj destroys the whole GameObject.
 */
using UnityEngine;

public class LevelUpEffectControl : MonoBehaviour
{
	public GameObject FadeObj;
	public TweenAlpha levelUpAlpha;
	public GameObject LevelSE;
	public GameObject parentObj;
	
	private bool RemoveFlag;
	private bool FadeOn;
	void Start ()
	{
		RemoveFlag = false;
		var _Se =  Instantiate(LevelSE) as GameObject;
	}
	
	/// <summary>
	/// The flags act over two frames: first LevelUpSpriteClear is removed from onFinished, then
	/// ShowFade is added, so the fade ends by enabling FadeObj's tween.
	/// </summary>
	void Update ()
	{
		if(RemoveFlag)
		{
			EventDelegate.Remove(levelUpAlpha.onFinished,LevelUpSpriteClear);
			RemoveFlag = false;
		}else if(FadeOn)
		{
			FadeOn = false;
			EventDelegate.Add(levelUpAlpha.onFinished,ShowFade); 
			
		}
	}
	public void LevelUpSpriteClear(){
		RemoveFlag = true;
		FadeOn = true;
		levelUpAlpha.from = 1;
		levelUpAlpha.to = 0;
		levelUpAlpha.ResetToBeginning();
		levelUpAlpha.PlayForward();
	}
	
	public void ShowFade()
	{
		
		FadeObj.GetComponent<TweenAlpha>().enabled = true;
	}
	
	public void DeleteLevelObj(){
		Destroy(gameObject);
	}
}
