/*
 * After a one-second wait, flags a new StoryManager for the ending with the tenth entry of a fresh
 * Stories list, then switches to the Story screen.
 */
using UnityEngine;
using System.Collections;
using Story;

namespace Story
{
	

public class EnddingStoryPlayer : MonoBehaviour 
{

	public void playEnddingStory () 
	{
			StartCoroutine("WaitTime");
	}



	private	 IEnumerator WaitTime()
	{

			yield return new WaitForSeconds(1.0f);
			StoryManager storyManger = new StoryManager();
			Stories data = new Stories();




			storyManger.isEnddingFlag = true;
			storyManger.enddingStory = data.list[9];

			Linker.Get<ScreenRoot>().ChangeScreen("Story", null);
	}
		
		
		
		
		
		
		
}
}
