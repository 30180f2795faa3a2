/*
 * Shows the side-story confirmation dialog on the home screen and starts the chosen side story.
 * ExpValueInput.CheckUnlockCount fills SideStoryName and CharacterName. CheckSideStoryName then
 * sets the SideUnlock pref and creates the dialog once the new-enemy dialog closes. SelectPlay,
 * wired by PlayStart, downloads the matching story and switches to the Story screen on success.
 * Start also picks the share metadata for the current stage.
 */
using UnityEngine;
using System.Collections;

public class HomeDialogControl : MonoBehaviour 
{
	[SerializeField]
	private GameObject downLoad;
	public GameObject sideStoryDialog;
	public string SideStoryName;
	public string CharacterName;
	public EnemyMetadata[] shareMeta;
	
	private GameObject storyDialogClone;
	
	private AppDialogs appDlalog;
	
	void Start () 
	{
		sideStoryDialog = Resources.Load ("Dialogs/SideStory Confirm Dialog") as  GameObject;
		SideStoryName = null;
		appDlalog = Linker.Get<AppDialogs>();
		ShareMetaSelect ();
	}

	public void CheckSideStoryName()
	{
		if (SideStoryName == null) {
			return;
		}

		if (PlayerPrefs.GetString ("SideUnlock") == string.Empty) {
			PlayerPrefs.SetString ("SideUnlock", "SideUnlock");
		}

		StartCoroutine ("CreateSideStoryDialog");

	}
	
	IEnumerator CreateSideStoryDialog()
	{
		yield return StartCoroutine ("WaitForDialogZero");
		// ExpControlCenter.WaitForCloseDialog also polls this flag.
		HomeScreen.dialogCreate = true;
		// Only one dialog clone exists at a time.
		if (storyDialogClone == null) {
			storyDialogClone = Instantiate (sideStoryDialog) as GameObject;
			storyDialogClone.transform.parent = GameObject.FindGameObjectWithTag ("AppDialog").transform;
			// Same panel depth as the cologne confirm dialog.
			storyDialogClone.GetComponent<UIPanel> ().depth = 0x2712;
			storyDialogClone.transform.localScale = Vector3.one * 1f;
			
			GameObject _box = GameObject.FindGameObjectWithTag ("sideStroyGrilName");
			_box.GetComponent<UILabel>().text = CharacterName;
			
			
		}
		HomeScreen.dialogCreate = false;
		yield break;
	}
	
	IEnumerator WaitForDialogZero()
	{
		while (appDlalog.root.Get("Discover New Enemy Dialog") != null) {
			yield return null;
		}
	}
	
	public void SelectPlay()
	{
		StartCoroutine (SelectPlayForDownLoad ());
	}
	
	/// <summary>
	/// Takes the first story whose _Name equals SideStoryName. If none matches, downLoad is not set
	/// up here but is still waited on. On failure the StoryManager play fields are cleared again.
	/// </summary>
	IEnumerator SelectPlayForDownLoad()
	{
		var storyManger = new Story.StoryManager ();
		var stories = new Story.Stories ();
		foreach (var story in stories.list) {
			if (story._Name == SideStoryName) {
				
				downLoad.SetActive(true);
				downLoad.GetComponent<DownLoadCenter>().enabled = true;
				downLoad.GetComponent<DownLoadCenter>().story = story;
				storyManger.PlayForHome = true;
				storyManger.StoryForHome = story;
				Debug.Log ("home home");
				break;
			}
		}
		yield return StartCoroutine (WaitForDownLoad());

		if(downLoad.GetComponent<DownLoadCenter>().IsSucceeded)
		{
			Destroy(storyDialogClone);

			Linker.Get<ScreenRoot>().ChangeScreen("Story", null);
		}
		else
		{
			storyManger.PlayForHome = false;
			storyManger.StoryForHome = null;
		}
	}
	
	IEnumerator WaitForDownLoad()
	{
		while(!downLoad.GetComponent<DownLoadCenter>().Finished)
		{
			yield return null;
		}
	}

	void OnDisable()
	{
		SideStoryName = null;
	}

	/// <summary>
	/// StageNumber must lie between 1 and shareMeta.Length; StageNumber 1 selects shareMeta[0].
	/// </summary>
	private void ShareMetaSelect()
	{
		int lvlNumber = 0;
		lvlNumber = PlayerPrefs.GetInt ("StageNumber");
		DebuSNSButtonModifier.currentMetadata = shareMeta [lvlNumber - 1];
	}


}
