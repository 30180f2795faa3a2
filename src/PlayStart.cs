/*
 * Each enable looks up the HomeTop object and adds its HomeDialogControl.SelectPlay to this
 * object's click trigger. DontPlay instead clears the pending side-story name.
 */
using UnityEngine;

public class PlayStart : MonoBehaviour 
{
	public GameObject HomeStoryPlayDialog;
	
	
	void OnEnable()
	{
		HomeStoryPlayDialog = GameObject.FindGameObjectWithTag("HomeTop");
		EventDelegate.Add(GetComponent<UIEventTrigger>().onClick,HomeStoryPlayDialog.GetComponent<HomeDialogControl>().SelectPlay);
	}
	
	public void DontPlay()
	{
		HomeStoryPlayDialog.GetComponent<HomeDialogControl>().SideStoryName = null;
	}
}
