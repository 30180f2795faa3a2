/*
 * Drives the home screen's experience bar and level display, and runs the level-up sequence.
 * expBarAnimation chooses the gain, starts expControl and restarts a one-second timer that Update
 * uses to save the models. expControl passes the gain to LevelUpManager. On a level-up it hides
 * the menu, raises cantTouch and advances the StageNumber pref. It then waits two seconds and for
 * open dialogs, and shows the level-up popup. Next it starts levelUpStartWait, which updates the
 * level digits, waits for the effect object, may download BGM, and may play the story picked by
 * StageNumber.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using BoardStory;

public class ExpControlCenter : MonoBehaviour
{
	[SerializeField]
	public UIProgressBar expBar;	   //ゲージバー    //経験値バー
	
	[SerializeField]
	public UISprite bar;			              //ゲージ   

    [SerializeField]
	public GameObject DownLoadObj;
    [SerializeField]
	public GameObject BgmDownLoadObj;
	
	/// <summary>
	/// Gain that expControl passes to LevelUpManager.AddExp; expBarAnimation sets it to 2 or 1 just
	/// before each run.
	/// </summary>
	public int exp = 1;                          //経験値の値
	/// <summary>
	/// While true, expControl calls AddExp. The first level-up clears it and only OnEnable sets it
	/// again, so later calls in the same enabled period add nothing and go to the ad counter
	/// instead.
	/// </summary>
	public bool SetExp = true;                 //経験値バーを増減する場合、trueにする
	public int level
	{
		get
		{
			return LevelUpManager.heroModel.level;
		}
	}
	
	public int ExpValue
	{
		
		get
		{
			return (int)LevelUpManager.levelTotalExp;
		}
	}
	
	public UILabel expValueLabel;	//ラベル
	
	public LevelControlCenter levelControl;	//LV表示
    private GameObject _levelUpPop; 			//LVUP表示
	
	private AppDialogs _appDialogs;
	private bool LevelUping;
	
	public bool LevelUpingFlag
	{
		get 
		{
			return LevelUping;
		}
		set
		{
			LevelUping = value;
		}
	}
	
	
	void Start ()
	{
	    // Label shows accumulated over required exp, e.g. 7/20.
	    expValueLabel.text = string.Format("{0}/{1}",LevelUpManager.levelTotalExp,LevelUpManager.levelRequiredTotalExp);
		
        // Falls back to the LevelBoard-tagged object when no reference is assigned.
        if (levelControl == null) {
            levelControl = GameObject.FindGameObjectWithTag("LevelBoard").GetComponent<LevelControlCenter> ();
        }
        levelControl.levelNumberSet (LevelUpManager.heroModel.level);
		
        // Writes StageNumber back as read; if the key is absent, GetInt yields 0 and the key is
        // then stored as 0.
        PlayerPrefs.SetInt ("StageNumber", PlayerPrefs.GetInt("StageNumber"));
		DownLoadObj = GameObject.FindGameObjectWithTag("DownLoadObj");
        BgmDownLoadObj = GameObject.FindGameObjectWithTag("BgmDownLoad");
		// WaitForCloseDialog reads this dialog root during a level-up.
		_appDialogs = Linker.Get<AppDialogs>();
	}
	
	void Update ()
	{
		// Z fires once per press and X every frame while held, both through expBarAnimation.
		if (Input.GetKeyDown (KeyCode.Z)) 
		{
			exp = -1;
			expBarAnimation ();
		}
		else if (Input.GetKey (KeyCode.X)) 
		{
			exp = 10;
			expBarAnimation ();
		}
        // Each expBarAnimation call zeroes UpdateWaitTime, so Models.Save runs about a second
        // after the last call; calls at 0 s and 0.6 s give one save near 1.6 s.
        if (UpdateFlag) {
            UpdateWaitTime += Time.deltaTime;
            if (UpdateWaitTime > 1f) {
                UpdateWaitTime = 0f;
                UpdateFlag = false;
                Models.Save();
            }
        }
	}
	
	public void expBarAnimation()
	{
	    // Gain is 2 while at least one gain-exp ticket is held, otherwise 1.
	    exp = Linker.Get<Inventory>().gainExpTicket.count > 0 ? exp = 2 : 1;
		StartCoroutine(expControl());
        // Restarts the save timer that Update watches.
        UpdateFlag = false;
        UpdateFlag = true;
        UpdateWaitTime = 0f;
	}

	/// <summary>
	/// Static so SideStoryConfirmButton can read it; true from a level-up until the popup is shown
	/// and levelUpStartWait has started.
	/// </summary>
	public static bool cantTouch = false;
    /// <summary>
    /// Only the first expControl run on this instance creates a BoardStoryControl with startFlag
    /// set.
    /// </summary>
    private bool once = true;

	//expBar 増減の処理
	IEnumerator expControl()
	{
		if(expBar == null)
		    yield break;

	    // The code treats a true result from AddExp as a level-up; once SetExp is false, the
	    // short-circuit skips AddExp.
	    if (SetExp && LevelUpManager.AddExp(exp)) {
			Linker.Get<ScreenMenu>().Hide();

			cantTouch = true;
			LevelUpingFlag = true;
			SetExp = false;

	        // Advances StageNumber, which PlayStorySelect and HomeDialogControl.ShareMetaSelect
	        // read.
	        PlayerPrefs.SetInt ("StageNumber", PlayerPrefs.GetInt("StageNumber")+1);

	        yield return new WaitForSeconds(2f);

	        yield return StartCoroutine(WaitForCloseDialog());
			_levelUpPop = Instantiate(Resources.Load("Home/Levelup Popup")) as GameObject;
			_levelUpPop.transform.parent = GameObject.Find("UIRoot").transform;
			_levelUpPop.transform.localScale = Vector3.one * 2;
	        _levelUpPop.transform.localPosition = Vector3.zero ;

			// levelUpStartWait is started by name and is not awaited; AddExp then gets the
			// negative of the remaining total, e.g. a total of 7 passes -7.
			if(LevelUpManager.levelTotalExp >= 0){

				StartCoroutine("levelUpStartWait");
		        long nextExp = LevelUpManager.levelTotalExp;
		        LevelUpManager.AddExp (-(int)nextExp);
			}
	
			// Cleared right after levelUpStartWait starts, not when it finishes.
			cantTouch = false;
		}
	    else {
	        var adControl = Linker.Get<AdvertisementControl>();
	        adControl.getCount++;
	    }

        if (once) {
            once = false;
            BoardStory.BoardStoryControl _box = new BoardStory.BoardStoryControl();
            _box.startFlag = true;
            
        }

		// Bar and label are refreshed on every path.
		expBar.value = LevelUpManager.expRate;
		expValueLabel.text = string.Format("{0}/{1}",LevelUpManager.levelTotalExp,LevelUpManager.levelRequiredTotalExp);
		
		
	}

	/// <summary>
	/// StageNumber 3 gives index 2 and downloads the entry named Story3; if the list has at least 3
	/// entries, list[2] becomes LevelUpStoryBox. The screen changes for every index except 8.
	/// </summary>
	IEnumerator PlayStorySelect () {
		Story.Stories data = new Story.Stories ();
		
		int storyNumber = 0;
        storyNumber  = PlayerPrefs.GetInt ("StageNumber")-1;

        yield return StartCoroutine (StoryDownLoad (storyNumber, data));

 		if (storyNumber == 8) {
 		}
		else {
			int _level = 0;
			_level = PlayerPrefs.GetInt ("StageNumber");
			if (_level <= data.list.Count) {
				var storyManger = new Story.StoryManager ();


				storyManger.HomeReturnFlag = true;
				storyManger.LevelUpStoryBox = data.list [storyNumber];
			}
		Linker.Get<ScreenRoot>().ChangeScreen("Story", null);
		}
        
	}

    /// <summary>
    /// Enables the BGM DownLoadCenter, runs it and polls Finished once per frame.
    /// </summary>
    IEnumerator BgmDownLoad () {

        var downloadCenter = BgmDownLoadObj.GetComponent<DownLoadCenter>();
        downloadCenter.enabled = true;
        downloadCenter.Run();
        while (!downloadCenter.Finished)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Picks the first entry whose name contains Story and whose text from the sixth character
    /// parses to storyNumber + 1, e.g. Story3 for 2. story is reset first, so with no match it
    /// stays null.
    /// </summary>
    IEnumerator StoryDownLoad (int storyNumber, Story.Stories data) {
        var downloadCenter = DownLoadObj.GetComponent<DownLoadCenter>();
        downloadCenter.story = null;
        foreach (var story in data.list) {
            int s_number;
            if (story._Name.IndexOf("Story") != -1) {
                if (int.TryParse(story._Name.Substring(5), out s_number) && s_number == storyNumber + 1) {
                    downloadCenter.story = story;
                    break;
                }
            }

        }

        downloadCenter.enabled = true;
        downloadCenter.Run();
        while (!downloadCenter.Finished) {
            yield return null;
        }
    }

	//levelUpエフェクト開始待ち
	IEnumerator levelUpStartWait()
	{
		GameObject[] enemyBox = GameObject.FindGameObjectsWithTag("Enemy");
		HomeScreen homeScreen = Linker.Get<HomeScreen>();
		// Refreshes the home screen and the level digits before waiting for the effect.
		homeScreen.Levelup();

		levelControl.levelNumberSet(LevelUpManager.heroModel.level);
		
		yield return StartCoroutine(WiatForLevelUpEffect());
		Destroy (_levelUpPop);
        
        // BGM is fetched only while this pref is not the string true.
        if (PlayerPrefs.GetString("BGMDownLoadComplete") != "true") {
            yield return StartCoroutine(BgmDownLoad());
        }

		// Level 1 plays no story.
		if (level > 1) {
			yield return StartCoroutine (PlayStorySelect ());
		}
	}
	
	/// <summary>
	/// Polls each frame until dialogCount is 0 and HomeScreen.dialogCreate is false, then checks
	/// once more.
	/// </summary>
	IEnumerator WaitForCloseDialog()
	{
		while (_appDialogs.root.dialogCount > 0 || HomeScreen.dialogCreate)
		{
			yield return null;
		}
		if (_appDialogs.root.dialogCount > 0 || HomeScreen.dialogCreate) {
			yield return StartCoroutine (WaitForCloseDialog());
		}
	}
	
	/// <summary>
	/// The object is looked up once. Unity's bool conversion turns false after it is destroyed,
	/// which ends the loop; if none exists, the method returns at once.
	/// </summary>
	IEnumerator WiatForLevelUpEffect()
	{
		GameObject _levelUpbox = GameObject.FindGameObjectWithTag("LevelUp");
		while(_levelUpbox)
		{
			
			yield return null;
		}
	}

    private bool UpdateFlag;
    private float UpdateWaitTime = 1f;

	/// <summary>
	/// Re-enabling allows one more level-up.
	/// </summary>
	void OnEnable()
	{
		
		SetExp = true;
		LevelUpingFlag = false;
	}
	
	/// <summary>
	/// Removes a popup left by an interrupted sequence and saves the models.
	/// </summary>
	void OnDisable()
	{

        if (_levelUpPop) {
            Destroy(_levelUpPop);
        }
	    Models.Save ();
	}

}
