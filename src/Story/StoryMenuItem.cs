/*
 * Drives one story entry in a story menu. Initialize fills in its title, description, chapter
 * sprite and thumbnail from a Story and from an atlas in an asset bundle, and for side stories it
 * can lock the entry when the linked enemy has never been defeated. A click clears a per-chapter
 * "new" flag in PlayerPrefs. Chapters numbered 2 or more first wait for the tagged download object
 * before Clicked is raised. The select-dialog methods spawn a dialog and fill a grid with one tag
 * per side story of the character, looked up by character name plus a 1-based index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Story 
{
	public class StoryMenuItem: MonoBehaviour
	{
		public Story Story { get; private set; }
		
		[SerializeField]
		private UISprite background;
		
		[SerializeField]
		private UILabel title;
		
		[SerializeField]
		private UILabel description;

		// Story Sprite Name
		private const string numberSpriteName = "label_chapter_";
		private const string CharacterSpriteName = "label_chara_";

		[SerializeField]
		private UISprite ChapterNumber;

		[SerializeField]
		private GameObject UIsprite_new;

		[SerializeField]
		private GameObject storySelectDialog;

		[SerializeField]
		private GameObject sideStoryTag;

		public string charactername;
		public List<Story> list = new List<Story>();
		public Dictionary<string, Story> StoryList = new Dictionary<string, Story>();
		private Dictionary<string, Story> storiesForCollection = new Dictionary<string, Story>();
		public GameObject selectDialog;
		private int number;
		public int storyTagNumber = 3;

		private bool StoryIsLock = false;

		/// <summary>
		/// Keyed by "key" plus the chapter number, so chapter 3 uses "key3". Only the stored value
		/// "false" makes the item not new, and setting true writes a value other than "false". The
		/// number is 0 until Initialize runs.
		/// </summary>
		public bool IsNew
		{
			get {return (PlayerPrefs.GetString ("key" + number) != "false");}
			set {PlayerPrefs.SetString ("key" + number, value ? string.Empty : "false");}
		}

		private UIAtlas atlas;

		public event EventHandler Clicked;

		/// <summary>
		/// Must run before the item is clicked, because it sets the number that IsNew and OnClick
		/// use. ChapterNumber must parse as an int or int.Parse throws; for example "4" gives
		/// number 4, sprite "label_chapter_4" and prefs key "key4".
		/// </summary>
		public void Initialize(Story story, AssetBundle assetBundle, EnemyMetadata _meta = null)
		{
			Story = story;
			title.text = story.title;
			// AtlasCollection
			var obj = assetBundle.Load ("StoryMenu") as GameObject;
			atlas = obj.GetComponent<UIAtlas> ();
			background.atlas = atlas;

			list.Add (Story);

			number = int.Parse (story.ChapterNumber);
			ChapterNumber.spriteName = numberSpriteName + story.ChapterNumber;
			
			// Hides the new badge at once for chapters already opened; Update repeats the check so
			// the badge also goes away after a click.
			if (!IsNew)
			{
				Destroy(UIsprite_new);
			}
			
			description.text = story.description;

			// A side story is locked only when metadata is passed and the enemy's defeat count is
			// zero. Without metadata the background sprite is left as it is and StoryIsLock stays
			// false.
			if (Story.isSideStory) {
				if (_meta != null) {
					if (Linker.Get<Enemies> ().GetDefeatCount (_meta) == 0) {
						StoryIsLock = true;
						background.spriteName = "btn_chara_locked";
					} else {
						StoryIsLock = false;
						background.spriteName = story.thumbnail;
					}
				}
				charactername = story.CharacterName;

				// Replaces StoryList with the manager's side-story dictionary, which
				// OpenSelectDialog later counts and indexes by character name.
				StoryManager storyCetagory = new StoryManager ();
				StoryList = storyCetagory.GetSideStories;

				if (!IsActive (Story)) {
					description.text = story.condition;

					foreach (UIWidget a in GetComponentsInChildren<UIWidget>()) {
						if (a.color != Color.black) {
							a.color = new Color(0.5f, 0.5f, 0.5f);
						}
					}
					
					Destroy (GetComponentInChildren<UIButtonScale> ());
					Destroy (GetComponentInChildren<AudioClickPlay> ());
					Destroy (GetComponentInChildren<UIPlaySound> ());
					Destroy (GetComponentInChildren<UIEventTrigger> ());
				} 
			} else {
				background.spriteName = story.thumbnail;
			}
		}

		/// <summary>
		/// Places the item vertically at one of two heights, depending on whether a dialog prefab
		/// is assigned; the current x is kept.
		/// </summary>
		void Start(){
			if (storySelectDialog) {
				this.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,557.2f,0);
			} else {
				this.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x,260,0);
			}


		}

		private void Update()
		{
			if (!IsNew)
			{
				Destroy(UIsprite_new);
			}
		}

		private bool IsActive(Story sideStory)
		{
			var model = Models.Get<HeroModel>();
			
			return true;
		}

		/// <summary>
		/// The chapter is marked seen before anything else. Number 1 raises Clicked immediately,
		/// while number 5 goes through the download first.
		/// </summary>
		public void OnClick()
		{
			IsNew = false;

			if(number < 2)
			{
				OnClicked();
				return;
			}
			StartCoroutine(DownLoadToClicked());
		}

		/// <summary>
		/// Raises Clicked only when the download center reports success; on failure nothing is
		/// raised.
		/// </summary>
		private IEnumerator DownLoadToClicked()
		{
			yield return StartCoroutine(Download());
			// Requires a scene object tagged DownLoadObj that carries a DownLoadCenter component.
			var downloadCenter = GameObject.FindGameObjectWithTag("DownLoadObj").GetComponent<DownLoadCenter>();

			if(downloadCenter.IsSucceeded)
			{
				OnClicked();
			}
		}

		private void OnClicked()
		{
			if(Clicked != null)
			{
				Clicked(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Hands this item's story to the download center, enables and runs it, then yields one
		/// frame at a time until Finished is set.
		/// </summary>
		private IEnumerator Download()
		{
			var downloadCenter = GameObject.FindGameObjectWithTag("DownLoadObj").GetComponent<DownLoadCenter>();

			downloadCenter.story = this.Story;
			downloadCenter.enabled = true;
			downloadCenter.Run();

			while (!downloadCenter.Finished)
			{
				yield return null;
			}
		}

		/// <summary>
		/// Returns early for locked side stories. The tag count is the number of StoryList entries
		/// that share this story's character name; for example, three matches give storyTagNumber 3
		/// and tags for keys name+1 to name+3.
		/// </summary>
		public void OpenSelectDialog(){
		
			if (StoryIsLock) {
				return;
			}

			if (storySelectDialog != null) {
				selectDialog = Instantiate (storySelectDialog) as GameObject;
				// The dialog is attached three levels up the item's hierarchy and then scaled and
				// centred there.
				selectDialog.transform.parent = transform.parent.transform.parent.transform.parent;
				selectDialog.transform.localScale = Vector3.one * 1.3f;
				selectDialog.transform.localPosition = Vector3.zero;

				int a = 0;
				foreach (Story box in StoryList.Values) {
					if(box.CharacterName == this.Story.CharacterName){
						a = a + 1;
					}
				}
				storyTagNumber = a;

				// Started by its string name. TagSetUp finds its grid by tag, as the CharacterIcon
				// and close-button lookups below do, so those tagged objects must already be
				// active.
				StartCoroutine ("TagSetUp");

				var CharacterIcon = GameObject.FindGameObjectWithTag ("CharacterIcon").GetComponent<UISprite> ();
				CharacterIcon.atlas = atlas;
				CharacterIcon.spriteName = CharacterSpriteName + this.Story.CharacterName;

				var sideStoryCloseButton =  GameObject.FindGameObjectWithTag("SideStoryCloseButton").GetComponent<UIEventTrigger>();
				// Hooks the close button to this item, so the dialog is destroyed through its
				// selectDialog reference.
				EventDelegate.Add(sideStoryCloseButton.onClick,CloseSelectDialog);
			}
		}

		/// <summary>
		/// Creates one tag for each index from 1 to storyTagNumber and passes each SideStoryPlayer
		/// its story and index. A missing name+index key throws KeyNotFoundException. The grid is
		/// repositioned once, after all tags are added.
		/// </summary>
		IEnumerator TagSetUp(){
			var sideStoryTag_Grid = GameObject.FindGameObjectWithTag ("SideStoryTagGrid");

			for (int i = 1; i <= storyTagNumber; i++) {
				Debug.Log ("storytagnumber___" + storyTagNumber);
				var tag = Instantiate (sideStoryTag) as GameObject;
				tag.transform.parent = sideStoryTag_Grid.transform;
				tag.transform.localScale = Vector3.one * 0.5f;
				tag.transform.localPosition = Vector3.zero;

				UIEventTrigger playerStoryButton = tag.GetComponent<UIEventTrigger> ();
				SideStoryPlayer sideStoryControl = tag.GetComponent<SideStoryPlayer> ();
				tag.GetComponent<SideStoryPlayer> ().Initialize (StoryList[this.Story.CharacterName + i], i);
			}
			sideStoryTag_Grid.GetComponent<UIGrid> ().Reposition ();
			yield return null;
		}

		/// For Collection Mode
		
		private void OpenSelectDialogForColleciton(EnemyMetadata metaData, AssetBundle assetBundle){
			// Collection variant of OpenSelectDialog. It takes the character from the metadata and
			// reloads the atlas only when a bundle is passed; otherwise the atlas from Initialize
			// is used.
			if (storySelectDialog != null) {
				selectDialog = Instantiate (storySelectDialog) as GameObject;
				selectDialog.transform.parent = transform.parent.transform.parent.transform.parent;
				selectDialog.transform.localScale = Vector3.one * 1.3f;
				selectDialog.transform.localPosition = Vector3.zero;

				StartCoroutine ("TagSetUpForCollection",metaData);

				if (assetBundle != null)
				{
					var obj = assetBundle.Load ("StoryMenu") as GameObject;
					atlas = obj.GetComponent<UIAtlas> ();
				}

				var CharacterIcon = GameObject.FindGameObjectWithTag ("CharacterIcon").GetComponent<UISprite> ();
				CharacterIcon.atlas = atlas;
				CharacterIcon.spriteName = CharacterSpriteName + metaData.grilName_English;

				var sideStoryCloseButton =  GameObject.FindGameObjectWithTag("SideStoryCloseButton").GetComponent<UIEventTrigger>();
				EventDelegate.Add(sideStoryCloseButton.onClick,CloseSelectDialog);
			}
		}

		/// <summary>
		/// Keys each side story of the matching character as name plus a running count from 1, in
		/// list order, so the second match is stored under name+2. The dictionary is cleared first,
		/// so a repeated call does not add duplicate keys.
		/// </summary>
		IEnumerator TagSetUpForCollection(EnemyMetadata _meta){
			var sideStoryTag_Grid = GameObject.FindGameObjectWithTag ("SideStoryTagGrid");

			var data_box = new Stories();
			var numberBox = 0;
			storiesForCollection.Clear ();
			foreach(var b_ in data_box.list){
				if(b_.isSideStory && (b_.CharacterName == _meta.grilName_English)){
					numberBox = numberBox + 1;
					storiesForCollection.Add(_meta.grilName_English + numberBox , b_);
				}
			}
			
			for (int i = 1; i <= numberBox; i++) {
				var tag = Instantiate (sideStoryTag) as GameObject;
				tag.transform.parent = sideStoryTag_Grid.transform;
				tag.transform.localScale = Vector3.one * 0.5f;
				tag.transform.localPosition = Vector3.zero;

				UIEventTrigger playerStoryButton = tag.GetComponent<UIEventTrigger> ();
				SideStoryPlayer sideStoryControl = tag.GetComponent<SideStoryPlayer> ();
				tag.GetComponent<SideStoryPlayer> ().InitializeForColleciton (storiesForCollection[_meta.grilName_English + i] , i);
			}
			sideStoryTag_Grid.GetComponent<UIGrid> ().Reposition ();
			yield return null;
		}

		/// <summary>
		/// Returns the dialog straight away, before the tag coroutine has filled it in. When no
		/// prefab is assigned, it returns whatever selectDialog already held.
		/// </summary>
		public GameObject GetSelectDialog(EnemyMetadata metaData, AssetBundle assetBundle){
			OpenSelectDialogForColleciton (metaData, assetBundle);
			return selectDialog;
		}
		
		/// <summary>
		/// Destroys only the most recently opened dialog, because each open overwrites
		/// selectDialog.
		/// </summary>
		public void CloseSelectDialog(){
			Destroy (selectDialog);
		}
	}
}
