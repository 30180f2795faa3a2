/*
 * Drives the story menu and the story player. Awake loads every story and hooks the player's
 * Finished event. Start plays at most one story, chosen by a chain of static flags set from other
 * screens, and HandleFinished clears that flag and routes to the next screen. The menu is built
 * only after WaitForDownload has loaded the menu asset bundle, and downloading stops a second load
 * while one runs.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityUtility;
using System.Collections.Generic;
using Story;

namespace Story
{
	public class StoryManager : MonoBehaviour, IState
	{
		private const string BGM_NAME = "BGM Home ";

		[SerializeField] StateManager state = null;
		[SerializeField] StoryPlayer player = null;
		[SerializeField] StoryMenuItem itemPrefab = null;
		[SerializeField] StoryMenuItem sideStoryPrefab = null;
		[SerializeField] UIGrid grid = null;
		[SerializeField] UIGrid sideStory_Grid = null;
		[SerializeField] UISprite sideStoryButton = null;
		
		[SerializeField] EnemyMetadata[] metadatas = null;

		
		private ScreenRoot screenRoot;
		private Stories data;
		private bool skipSelection;
		private EnemyMetadata _metabox;

		private DownLoadCenter downloadCenter;
		
		private AssetBundle assetBundle;

		private Story lastStory;

		private bool downloading;
		
		/// <summary>
		/// Static and shared across instances, this maps character name plus a running number, such
		/// as "abc1", to each side story.
		/// </summary>
		private static Dictionary<string, Story> sideStories = new Dictionary<string, Story>();
		public Dictionary<string, Story> GetSideStories
		{
			get{
				return sideStories;
			}
			
		}
		
		/// <summary>
		/// These static flags are tested in Start and HandleFinished in the same order, with
		/// ReturnToSideStory tested only in HandleFinished. When several are set, only the first
		/// one in that order acts.
		/// </summary>
		private static bool SidePlayerForCollection = false;
		public bool sidePlayFlag
		{
			get{
				return SidePlayerForCollection;
			}
			set{
				SidePlayerForCollection = value;
			}
			
		}	
		private static Story sideStoryForCollection = null;
		public Story sideStoryforCollection
		{
			get{
				return sideStoryForCollection;
			}
			set{
				sideStoryForCollection = value;
			}
			
		}	
		
		private static bool isEndding = false;
		public bool isEnddingFlag
		{
			get{
				return isEndding;
			}
			set{
				isEndding = value;
			}
			
		}
		private static Story isEnddingStory;
		public Story enddingStory
		{
			get{
				return isEnddingStory;
			}
			set{
				isEnddingStory = value;
			}
			
		}
		private static bool isEndding_one = false;
		public bool isEndding_FirstFlag{
			get{
				return isEndding_one;
			}
			set{
				isEndding_one = value;
			}
			
		}
		private static Story isEndding_oneStory;
		public Story isEndding_FristStory{
			get{
				return isEndding_oneStory;
			}
			set{
				isEndding_oneStory = value;
			}
			
		}
		
		/// <summary>
		/// Level comes from the HeroModel and decides which main stories are listed and which one
		/// OnEnter plays.
		/// </summary>
		int Level
		{
			get
			{
				return Models.Get<HeroModel>().level;
			}
		}
		
		private static bool homeRertun = false;
		public bool HomeReturnFlag
		{
			get{
				return homeRertun;
			}
			set{
				homeRertun = value;
			}
			
		}
		
		private static Story levelUpStory;
		public Story LevelUpStoryBox
		{
			get{
				return levelUpStory;
			}
			set{
				levelUpStory = value;
			}
			
		}
		
		bool downloadRunning = true;

		
		
		private static bool sidePlayForHome;
		public bool PlayForHome{
			get{
				return sidePlayForHome;
			}
			set{
				sidePlayForHome = value;
			}
			
		}
		
		private static Story sideStoryForHome;
		public Story StoryForHome{
			get{
				return sideStoryForHome;
			}
			set{
				sideStoryForHome = value;
			}
			
		}
		
		
		private static bool returnSideStory;
		public bool ReturnToSideStory{
			get{
				return returnSideStory;
			}
			set
			{
				returnSideStory = value;
			}
		}
		
		private static bool fristStoryFlag;
		public bool TutorialFristStory{
			get{
				return fristStoryFlag;
			} 
			set{
				fristStoryFlag = value;
			}
		}
		
		public AssetBundle AssetBundle
		{
			get
			{
				return assetBundle;
			}
		}

		void Awake ()
		{
			data = new Stories();
			player.Finished += this.HandleFinished;

			// The object tagged "StoryMenuAtlasDownload" must exist, since its DownLoadCenter is
			// used without a null check.
			var downloadCenterObject = GameObject.FindGameObjectWithTag("StoryMenuAtlasDownload");
			downloadCenter = downloadCenterObject.GetComponent<DownLoadCenter>();
		}
		
		void Start ()
		{
			// The chosen flag stays set here and is cleared in HandleFinished when the story ends.
			if (HomeReturnFlag)
			{
				PlayerPrefs.SetString("LevelUpStoryEnd", "true");
				
				this.GotoPlayer(levelUpStory);
				
			}else if (sidePlayFlag)
			{
				this.GotoPlayer(sideStoryforCollection);
				
			}else if (isEnddingFlag)
			{
				this.GotoPlayer(enddingStory);

			}else if (isEndding_FirstFlag)
			{
				
				this.GotoPlayer(isEndding_FristStory);
				
				
			}else if (PlayForHome)
			{
				
				this.GotoPlayer(StoryForHome);
				
			}else if (TutorialFristStory)
			{
				
				this.GotoPlayer(data.list[0]);
				
				
			}else{
				
				
				
			}
			
			
			// The side story button looks locked until "SideUnlock" is saved under that key, which
			// StorySetUpForStart does.
			if (PlayerPrefs.GetString("SideUnlock") != "SideUnlock")
			{
				sideStoryButton.spriteName = "btn_chara_storyselect_locked";
			}else{
				sideStoryButton.spriteName = "btn_chara_stories";
			}
			
		}

		void StorySetUpForStart()
		{
			// The menu is built only once: a grid that already has children returns before
			// sideStories is cleared.
			if (grid.transform.childCount != 0)
			{
				return;
			}
			
            sideStories.Clear();
            
            for (int i = 0; i < data.list.Count; i++)
            {
                Story story = data.list[i];

				// Above Level 8, reaching "Story9" adds an item for the eleventh list entry, and
				// story becomes that entry for the checks below.
				if (story._Name == "Story9" && Level > 8)
				{
					story = data.list[10];
					
					var Eninstance9 = InstantiateUtilities.Instantiate<StoryMenuItem> (itemPrefab);
					Eninstance9.Initialize (story, assetBundle, null);
					Eninstance9.transform.parent = grid.transform;

					Eninstance9.Clicked += HandleClicked;
					Eninstance9.transform.Reset ();
				}

				
				// Only indices below Level get a main item, so Level 3 lists indices 0 to 2, and
				// "Story9" to "Story11" are skipped here.
				if (i < Level)
                {
					if (!story.isSideStory){
						
						if (story._Name == "Story9" || story._Name == "Story10" || story._Name == "Story11"){continue;}

						var Eninstance = InstantiateUtilities.Instantiate<StoryMenuItem> (itemPrefab);
						Eninstance.Initialize (story, assetBundle, null);
						Eninstance.transform.parent = grid.transform;

						Eninstance.Clicked += HandleClicked;
						Eninstance.transform.Reset ();

					}
					
				}
				
				// Every story sharing this CharacterName is added to sideStories as name plus 1,
				// 2, 3 and so on. i advances by that count, so the loop resumes that many entries
				// on, and one side item is made per character.
				if (story.isSideStory)
				{
					var j = 1;
					var Eninstance = InstantiateUtilities.Instantiate<StoryMenuItem> (sideStoryPrefab);
					foreach (Story s in data.list)
					{
						if (s.CharacterName == story.CharacterName)
						{
							sideStories.Add (s.CharacterName + j,s);
							j++;
							i++;
						}
						
					}
					i--;
					
					// _metabox is a field, so when no grilName_English plus "_side1" matches, it
					// keeps its earlier value.
					foreach (var enemyData in metadatas)
					{
						var _name = enemyData.grilName_English + "_side1";
						if (_name == story._Name.ToLower())
						{
							_metabox = enemyData;
							break;
						}
					}

					// Side stories unlock once any enemy with GrilType 1 has a defeat count above
					// zero.
					foreach (var enemyData in metadatas)
					{
						if (enemyData.GrilType == 1)
						{
							
							if (Linker.Get<Enemies>().GetDefeatCount(enemyData) > 0)
							{
								PlayerPrefs.SetString("SideUnlock", "SideUnlock");
                                
								break;
							}
						}
					}
					
                    
                    Eninstance.Initialize (story, assetBundle, _metabox);
					Eninstance.transform.parent = sideStory_Grid.transform;
					
					Eninstance.Clicked += HandleClicked;
					Eninstance.transform.Reset ();
					
				}
                    
                }
                
                    //Sort Side Story Button
                    
                    grid.Reposition ();
                    
                    sideStory_Grid.Reposition();
                    
				
                
                }
                
                void HandleClicked (object sender, EventArgs e)
                {
                    var item = sender as StoryMenuItem;
                    GotoPlayer (item.Story);
                }

                void HandleFinished (object sender, EventArgs e)
                {
					
					Debug.Log ("handle finished 0");
					
					Linker.Get<ScreenMenu>().Show ();

					// Each branch clears the flag it tests, so a later Start will not replay that
					// story. With no flag set, the main story menu is reopened.
					if (HomeReturnFlag)
					{
						HomeReturnFlag = false;
						
						

						var screenRoot = Linker.Get<ScreenRoot>();
						screenRoot.ChangeScreen("Home");
						
					}else if (sidePlayFlag)
					{
						sidePlayFlag = false;
						SelectSideStory();
						
						Linker.Get<AudiosControlCenter> ().playHomeBgm (PlayerPrefs.GetInt("StageNumber"));
						
					}else if (isEnddingFlag)
					{
						
						isEnddingFlag = false;
						
						// WaitLoop waits one second, then plays the first story with homeRertun
						// set, so that story's finish takes the Home branch.
						StartCoroutine("WaitLoop");
					}else if (isEndding_FirstFlag)
					{
						isEndding_FirstFlag = false;
						Linker.Get<ScreenMenu> ().Hide ();
						var screenRoot = Linker.Get<ScreenRoot>();
						screenRoot.ChangeScreen("EnddingStage", new Hashtable { {"skip_selection", true}});
						// This branch returns before the banner step below, so no banner is shown
						// after it.
						return;
					}else if (PlayForHome)
					{
						
						
						PlayForHome = false;
						var screenRoot = Linker.Get<ScreenRoot>()
;
						screenRoot.ChangeScreen("Home");
						
					}else if (ReturnToSideStory)
					{
						ReturnToSideStory = false;
						
						Linker.Get<AudiosControlCenter> ().playHomeBgm (PlayerPrefs.GetInt("StageNumber"));
						
						var screenRoot = Linker.Get<ScreenRoot>();
						screenRoot.ChangeScreen("Collection");
						
					}else if(TutorialFristStory)
					{
						TutorialFristStory = false;
						var screenRoot = Linker.Get<ScreenRoot>()
;
						screenRoot.ChangeScreen("Home");
						
					}else{
						
						SelectMainStory();
						
						Linker.Get<AudiosControlCenter>().playHomeBgm(PlayerPrefs.GetInt("StageNumber"));
						
					}
					
					
					
					
					
					// The banner is shown after each finish except when lastStory, set in
					// GotoPlayer, is "Story10".
					if (lastStory != null)
					{
						Debug.Log ("************************************** " + lastStory._Name);
						
						
						
						if (lastStory._Name != "Story10")
						{
							Linker.Get<AdvertisementControl>().ShowBanner();
							Debug.Log ("??? 1");
						}else{
							Debug.Log ("??? 2");
							
						}
					}else{
						Linker.Get<AdvertisementControl>().ShowBanner();
						Debug.Log ("??? 3");
						
					}
					

				}
				IEnumerator WaitLoop ()
				{
					Linker.Get<ScreenMenu>().Hide ();
					
					yield return new WaitForSeconds(1f);
					
					homeRertun = true;
					
					GotoPlayer(data.list[0]);
				}
				public void GotoPlayer (Story story)
				{
					
					lastStory = story;
					
					
					if (Linker.Get<ScreenMenu>() != null)
					{
						Linker.Get<ScreenMenu>().Hide ();
					}
					
					state.ChangeState ("StoryPlayer");
					player.Play (story);
                }
                
                public void OnEnter (Hashtable parameters)
                {

                    skipSelection = false;
					
                    if (parameters != null && parameters.Contains ("skip_selection"))
                    {
                        skipSelection = (bool)parameters["skip_selection"];
                    }
					
                    if (skipSelection)
                    {
						// skip_selection plays index (Level - 1) % 8, so Level 1 plays index 0,
						// Level 8 plays index 7 and Level 9 plays index 0 again.
						var num = (Level - 1) % 8;

						this.GotoPlayer(data.list[num]);
					}
					
					
					
				}

                public void OnExit ()
                {
                }

                public void ScreenBack ()
                {
                    
                    // Back is ignored while the story player object is active.
                    if (player.gameObject.activeInHierarchy) {return;}
					
					var screenRoot = Linker.Get<ScreenRoot>();
					screenRoot.ChangeScreen("Home");
				}

                public void SelectMainStory ()
                {
					
					// WaitForDownload resets downloading when it ends, so requests made meanwhile
					// are dropped.
					if (downloading) {return;}

					Debug.Log ("@@@@ " + downloading);
					downloading = true;
					
					this.StartCoroutine (WaitForDownload (() => {
						
						state.ChangeState("StoryHome");
						
					}));
				}
				public void SelectSideStory ()
				{
					//判斷是否已經解鎖支線主線!!!!

					if (PlayerPrefs.GetString ("SideUnlock") == string.Empty) {
						return;
					}
					Debug.Log ("@@@@ " + downloading);
					if (downloading) {return;}
					
					downloading = true;
					
					this.StartCoroutine (WaitForDownload (() => {

						state.ChangeState("StorySideStory");
						
					}));
				}

				IEnumerator WaitForDownload (System.Action finished)
				{
					// The bundle is loaded once. The download is polled every frame until
					// Finished, then "StoryMenuAtlasCH.unity.3d" in persistentDataPath is read as
					// an asset bundle.
					if(assetBundle == null)
					{
						
						downloadCenter.Run ();
						
						while (!downloadCenter.Finished)
						{
							yield return null;
						}

						var path = "file://" + Application.persistentDataPath + "/StoryMenuAtlasCH.unity.3d";
						var www = new WWW(path);
						yield return www;
						
						
						// On a WWW error assetBundle stays null, so neither the menu nor finished
						// runs. downloading is still reset, so a later call tries again.
						if (string.IsNullOrEmpty (www.error)) {
							assetBundle = www.assetBundle;
						}
						www.Dispose();


					}
					
					
					if (assetBundle != null)
					{
						StorySetUpForStart();
						finished ();
						
					}
					
					downloading = false;
					
				}
				
				void OnDestroy ()
				{
					
					// Unload(true) also unloads the assets already loaded from the bundle.
					if (assetBundle != null)
					{
						assetBundle.Unload (true);
						assetBundle = null;
					}
				}

				
				
			}
			}
