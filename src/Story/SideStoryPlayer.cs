/*
 * Represents one chapter entry in a side-story list. Initialize serves the home list and
 * InitializeForColleciton the collection. Both set the chapter sprite, store the story and find
 * enemies whose StoryName lists it. Each entry is locked or unlocked by defeat count, and the
 * matching click handler is attached. Clicking an unlocked entry points the DownLoadCenter at the
 * story and waits for it. On success it hands the story to the Story object's StoryManager, and
 * the collection path first switches screens.
 */
using UnityEngine;
using System.Collections;

namespace Story
{
    public class SideStoryPlayer : MonoBehaviour {

        private const string SectionSpriteName = "label_chara_stories_chapter_";

        [SerializeField]
        private UISprite Section;

        [SerializeField]
        private UISprite LockTexture;

        [SerializeField]
        private EnemyMetadata[] _enemies;
        
        [SerializeField]
        private DownLoadCenter downloadCenter;

        [SerializeField]
        private UILabel unlockLabel;

        public Story SideStory;


        public GameObject unlock;

        public bool Lock;

        private StateManager state;

        public string storyName;

        /// <summary>
        /// Appended to the required count on the lock label; a Chinese system language selects
        /// another suffix.
        /// </summary>
        private string countformat = "回";
        public void Initialize(Story story = null, int index = 1)
        {
            if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                countformat = "次";
            }
            // Index 2 gives label_chara_stories_chapter_2.
            Section.spriteName = SectionSpriteName + index;
            
            // story must not be null, since its _Name is read next.
            SideStory = story;
            storyName = story._Name;

            foreach (var meta in _enemies)
            {

                    foreach (var metaName in meta.StoryName)
                    {
                        if (metaName == storyName)
                        {

                        // The last character picks the threshold: a name ending in 2 reads
                        // Unlockcondition[1]. A non-digit ending throws.
                        int _index = int.Parse (storyName.Substring (storyName.Length - 1, 1));
						// When met, the entry unlocks and SideUnlock is set. break leaves only the
						// inner loop. If no enemy lists the story, Lock keeps its current value,
						// false by default.
						if (Linker.Get<Enemies>().GetDefeatCount(meta) >= meta.Unlockcondition[_index - 1])
						{
							LockTexture.gameObject.SetActive(false);
							Lock = false;
							PlayerPrefs.SetString ("SideUnlock", "SideUnlock");
							break;
						}
						else
						{
							// E.g. a threshold of 10 shows 10 followed by the suffix.
							unlockLabel.text = meta.Unlockcondition[_index - 1].ToString () + countformat;
							Lock = true;
						}
					}
                }

            }

            var _eve = GetComponent<UIEventTrigger>();
            EventDelegate.Add(_eve.onClick, PlaySideStory);

        }


        public void PlaySideStory()
        {
            if(Lock)
                return;

            // Shares one DownLoadCenter with whichever entry was clicked last.
            downloadCenter.story = SideStory;
            StartCoroutine(PlaySideStoryWaitForDownLoad());
        }

        IEnumerator PlaySideStoryWaitForDownLoad()
        {
            yield return StartCoroutine(WaitForDownLoad());
            if (downloadCenter.IsSucceeded)
            {

                var storyManager = new StoryManager();
				storyManager.sidePlayFlag = true;
                // The home path starts the player without changing screens.
                PlaySetUp ();
            }
        }

		public void InitializeForColleciton(Story story = null, int index = 1)
		{
            if (Application.systemLanguage == SystemLanguage.Chinese)
            {
                countformat = "次";
            }

			Section.spriteName = SectionSpriteName + index;
			
			SideStory = story;
            storyName = story._Name;

			foreach (var meta in _enemies)
			{
				
				foreach (var metaName in meta.StoryName)
				{
                    if (metaName == storyName)
                    {
						int _index = int.Parse (storyName.Substring (storyName.Length - 1, 1));
						if (Linker.Get<Enemies>().GetDefeatCount(meta) >= meta.Unlockcondition[_index - 1])
						{
							LockTexture.gameObject.SetActive(false);
							Lock = false;
							PlayerPrefs.SetString ("SideUnlock", "SideUnlock");
							break;
						}
						else
						{
                            unlockLabel.text = meta.Unlockcondition[_index - 1].ToString() + countformat;
							Lock = true;
						}
					}
				}
				
			}
			
			var _eve = GetComponent<UIEventTrigger>();
			EventDelegate.Add(_eve.onClick, PlaySideStoryForCollection);
		}
		
		public void PlaySideStoryForCollection()
		{
			if(Lock)
				return;

			downloadCenter.story = SideStory;
			StartCoroutine(PlaySideStoryForCollectionWaitForDownload());
		}

		IEnumerator PlaySideStoryForCollectionWaitForDownload()
		{
			yield return StartCoroutine(WaitForDownLoad());

			if(downloadCenter.IsSucceeded)
			{
				var storyManager = new StoryManager();
                storyManager.ReturnToSideStory = true;

                // The screen changes before PlaySetUp looks up the Story-tagged object.
                Linker.Get<ScreenRoot>().ChangeScreen("Story", null);
				PlaySetUp ();
			}

        }
        /// <summary>
        /// FindGameObjectWithTag returns only active objects, so the Story object must be active
        /// here.
        /// </summary>
        public void PlaySetUp () {
            GameObject storyObj = GameObject.FindGameObjectWithTag ("Story");
            storyObj.GetComponent<StoryManager> ().GotoPlayer (SideStory);
        }

        /// <summary>
        /// Run is called only if the download object is already active; otherwise it is just
        /// activated. Finished is then polled each frame.
        /// </summary>
        IEnumerator WaitForDownLoad()
        {
            if(downloadCenter.gameObject.activeSelf)
			{
				downloadCenter.Run();
			}
			downloadCenter.gameObject.SetActive(true);
            while (!downloadCenter.Finished)
            {
                yield return null;
            }
        }

		

    }
}
