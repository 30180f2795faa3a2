/*
 * Gates and opens an enemy's side-story menu from the collection detail frame. Start loads the
 * menu-item prefab, reads the frame's enemy metadata through MetadataSet and loads a story-menu
 * asset bundle. An enemy defeated at least once unlocks the buttons. CreateSideStoryMenuItem
 * rechecks this and creates the menu item once. It then asks the item's StoryMenuItem for a
 * selection dialog built from the bundle.
 */
using UnityEngine;
using System.Collections;

namespace Story
{
	public class SideStoryDialogControl : MonoBehaviour {
		[SerializeField]
		private GameObject sideStoryMenu;

		[SerializeField]
		private UISprite sideStoryButton;

		[SerializeField]
		private UISprite downLoadButton;

		private GameObject sideStoryMenuObj;

		private GameObject storyObj;
		private Stories data;
		public bool isUnlock;

		private GameObject ParentObject;
		public EnemyMetadata enemyMeta;

		private AssetBundle assetBundle;

		// Use this for initialization
		void Start () {
			data = new Stories();
			sideStoryMenu = Resources.Load("Story/SideStoryMenuItem") as GameObject;
			ParentObject	=	GameObject.FindGameObjectWithTag("Detail Frame Enemy");
			MetadataSet();
			StartCoroutine(LoadAtlas());
		}

		IEnumerator LoadAtlas () {
			// On error assetBundle stays null and is passed on as null.
			var path = "file://" + Application.persistentDataPath + "/StoryMenuAtlas.unity.3d";
			var www = new WWW(path);
			yield return www;
			if (string.IsNullOrEmpty(www.error)) {
				assetBundle = www.assetBundle;
			}
			www.Dispose();
		}

		void OnDestroy () {
			if (assetBundle != null) {
				// Unload(true) also destroys objects loaded from the bundle.
				assetBundle.Unload(true);
			}
		}

		public void MetadataSet()
		{
			enemyMeta	=	ParentObject.GetComponent<CollectionDetailFrameEnemy>()._metadata;
			if(Linker.Get<Enemies>().GetDefeatCount(enemyMeta) >= 1)
			{
				sideStoryButton.spriteName	=	"btn_chara_story";
				downLoadButton.spriteName = "btn_download_wallpaper";
				isUnlock = true;
			}else
			{
				sideStoryButton.spriteName	=	"btn_chara_stories_locked";
				downLoadButton.spriteName = "btn_download_wallpaper_locked";
				isUnlock = false;
			}
		}


		public void CreateSideStoryMenuItem()
		{
			MetadataSet();
			if(!isUnlock)
			{
				return;
			}
			// An existing menu item is reused.
			if(sideStoryMenuObj != null)
			{
				CreateSideStoryDialog();
				return;
			}

			sideStoryMenuObj = Instantiate(sideStoryMenu) as GameObject;
			sideStoryMenuObj.transform.parent = transform;
			sideStoryMenuObj.transform.localPosition = Vector3.zero;
			sideStoryMenuObj.transform.localScale = Vector3.zero;

			CreateSideStoryDialog();
		}

		/// <summary>
		/// sideStoryMenuObj must already exist, so this is reached through CreateSideStoryMenuItem.
		/// </summary>
		public void CreateSideStoryDialog()
		{

			Debug.LogWarning("enmeyMeta_name_ " + enemyMeta.name);
			GameObject dialogobj = sideStoryMenuObj.GetComponent<StoryMenuItem>().GetSelectDialog(enemyMeta, assetBundle);
			dialogobj.transform.localPosition = new Vector3(0f, 0f, 0f);
			dialogobj.transform.localScale = Vector3.one * 3.3f;
			
			
		}
	}
}
