/*
 * Home screen state. On entering, it hooks enemy, touch and review events, works out the stage
 * number from the hero's level, then builds the field, the hero and the enemies for that stage.
 * Touching an enemy sends the hero after it, and once a counter passes a threshold, an
 * interstitial ad is also shown. When an enemy leaves, a newly found enemy is recorded and its
 * discovery dialog is queued, so only one dialog shows at a time, with time paused while it is
 * open. While the hero is in its Enter and Exit states, it is moved to a front layer and touch is
 * turned off; when Exit finishes, the ending story may start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.SocialPlatforms;
using System.Linq;

public class HomeScreen : MonoBehaviour, IState {

    public HomeFieldManager fieldManager;
    public HeroManager heroManager;
    public EnemyManager enemyManager;
    public Toucher toucher;
    public AutoFieldItemShooter autoFieldItemShooter;
    public hoihoiButton Hoihoi;
    public GameObject colongeGiveDialog;
    public GameObject IphoneUI;

    AppDialogs _appDialogs;
    ScreenRoot _screenRoot;
    HeroModel _heroModel;
    Inventory _inventory;

    UIPanel _screenEffectFront1;

    readonly float ATTACK_SLOWMOTION_DURATION = 0.6f;

    private LoadingBlocker _blocker;
    /// <summary>
    /// A static flag that is true while the discovery dialog is open and while the reward dialog is
    /// being built.
    /// </summary>
    public static bool dialogCreate = false;

    private int adCounter = 4;
    public bool showVideoAdDialogOrNot = true;

    public void OnEnter(Hashtable parameters)
    {
        var r = Linker.Get<Reviews>();
        // Subscribed on every enter and removed in OnExit.
        r.onClose += OnCloseReview;

        _blocker = Linker.Get<LoadingBlocker>();

        // The UI panel used as the front effect layer. The hero is moved onto it during Enter and
        // Exit.
        _screenEffectFront1 = UIPanel.list.Find(p => p.name.StartsWith("Screen Effect Layer +1"));
        _heroModel = Models.Get<HeroModel>();
        _screenRoot = Linker.Get<ScreenRoot>();
        _appDialogs = Linker.Get<AppDialogs>();
        _inventory = Linker.Get<Inventory>();

        enemyManager.didSpawnEnemy += DidSpawnEnemy;
        enemyManager.didKillEnemy += DidKilledEnemy;
        enemyManager.onEnemyEntering += OnEnemyEntering;
        enemyManager.onEnemyExiting += OnEnemyExiting;

        // ホーム画面をタッチした瞬間に敵に対してなにかアクションを起こせるかどうか
        toucher.onTouch += OnTouchEnemy;
 
        //ホイホイ
        var homeObj = GameObject.FindGameObjectWithTag("hoihoiButton");
        Hoihoi = homeObj.GetComponent<hoihoiButton>();
        IphoneUI.SetActive(true);
        int huk = 0;
        // Runs once, after the hero reaches level 3, guarded by a PlayerPrefs flag.
        if (_heroModel.level >= 3 && PlayerPrefs.GetString("UnityAdCreateCountSetOnce") != "true")
        {
            Models.Get<UnityAdsDialogControl>().SetPreviousEndTime();
            PlayerPrefs.SetString("UnityAdCreateCountSetOnce", "true");
        }

         huk = PlayerPrefs.GetInt("StageNumber");
        // Reads the stage number stored on the previous visit, before it is recomputed below.
        // Stage 2 grants one enemy booster per round. GiveColonge is reset when a new round
        // begins.
        if (huk == 2 && PlayerPrefs.GetString("GiveColonge") != "true"&&colongeGiveDialog!=null) {
            PlayerPrefs.SetString("GiveColonge", "true");
            Linker.Get<Inventory>().enemyBooster.Up(1);
        }

        if (LevelUpManager.heroModel.level == 0)
        {
            PlayerPrefs.SetInt("StageNumber", 1);
        }
        else
        {
            // The stage is the level modulo 8, and a result of 0 becomes 8 just below. For
            // example, level 8 gives stage 8, level 9 gives stage 1, and level 13 gives stage 5.
            PlayerPrefs.SetInt("StageNumber", LevelUpManager.heroModel.level % 8);
        }
        if (PlayerPrefs.GetInt("StageNumber") == 0)
        {
            PlayerPrefs.SetInt("StageNumber", 8);
        }
        // Levels 9, 17, 25 and so on start a new round: the flags for stages 2 to 8 are cleared,
        // RoundCount goes up by one, and the stage 2 gift becomes available again. Level 1 is
        // excluded here.
        if (LevelUpManager.heroModel.level % 8 == 1&&LevelUpManager.heroModel.level!=1) {

            PlayerPrefs.SetInt("StageNumber", 1);
            for (var i = 2; i <= 8;i++ ) {
                PlayerPrefs.SetString("Stage" + i, "false");
            }
            int huggg = PlayerPrefs.GetInt("RoundCount");

            // The += runs before SetInt, so the stored value is the old count plus one.
            PlayerPrefs.SetInt("RoundCount", huggg+=1);

            PlayerPrefs.SetString("GiveColonge", "false");

        }

        // Initialize reads the StageNumber that was just written.
        Initialize();
    }

    public void OnExit()
    {
        Reviews r = Linker.Get<Reviews>();
        if (r) r.onClose -= OnCloseReview;

        var screenCaptureDialog = Linker.Get<ScreenCapture>();

        // Resets time to normal in case a dialog or the slow-motion effect had changed it when the
        // screen is left.
        Time.timeScale = 1.0f;
    }

    void FailLoadImage(Exception e)
    {
        
        Time.timeScale = 1.0f;
        
    }

    void OnCloseCapturedDialog()
    {
        Time.timeScale = 1.0f;
    }

    IEnumerator Start()
    {
        yield return null;
        showVideoAdDialogOrNot = true;
        signn = 0;
        if (!Models.Get<TutorialModel>().IsInTutorial) {

            // Only enemy metadata with order 13 is checked here, and only when the tutorial is not
            // running.
            var noisyEnemyMetadatas = Metadatas.GetMetadatas<EnemyMetadata>().Where(a => a.order == 13);

            foreach (var one in noisyEnemyMetadatas)
            {
               
                Linker.Get<ExpValueInput>().CheckUnlockCount(one);
                  Linker.Get<HomeDialogControl>().CheckSideStoryName();
            }
        }
    }


    void Initialize()
    {
        //舞台となるフィールドを初期化
        fieldManager.Initialize();
        // The field is chosen from the stage number. Its metadata then drives the BGM and the hero
        // choice, so CreateField must run before those lines.
        fieldManager.CreateField(PlayerPrefs.GetInt("StageNumber"));
        Linker.Get<AudiosControlCenter>().BgmAssetLoadStart();
        Linker.Get<AudiosControlCenter>().playHomeBgm(fieldManager.metadata.order);
        heroManager.Initialize();
        heroManager.CreateHero(fieldManager.metadata.hero, fieldManager.field.movableArea);
        heroManager.hero.onStateChanging += HeroStateChanging;
        heroManager.hero.onStateChanged += HeroStateChanged;

        // ソーシャル系の処理にヒーローのメタデータを提供
        Linker.Get<SocialNetworks>().currentHeroMetadata = heroManager.currentMetadata;

        //エネミーマネージャーを初期化
        enemyManager.Initialize();

        // isLevelup is static and is set by Levelup, so it survives leaving and re-entering this
        // screen. The hero plays Enter once, and then the flag is cleared.
        if (isLevelup)
        {
            heroManager.hero.Enter();
            isLevelup = false;
        }

        if (!Models.Get<TutorialModel>().IsInTutorial) {


            // Saved enemies are loaded and timed spawning starts only when the tutorial is not
            // running.
            enemyManager.LoadEnemy();
            enemyManager.AddEnemyByLeaveTime();
            enemyManager.StartAddEnemyByTime();
        }

    }

    
    void OnDisable() {

        if (_appDialogs.root.dialogCount > 0) {
            _appDialogs.root.Clear();
        }
        if (_heroModel.level>1)
        {
           Linker.Get<AudiosControlCenter>().BgmAssetLoadStart();
        }
    }



    private int signn = 0;



    private void OnTouchEnemy(object sender, Collider touched)
    {
        // Touches are ignored while any dialog is open, while the hoihoi button or
        // ExpControlCenter blocks touching, or while the loading blocker is enabled.
        if (_appDialogs.root.dialogCount > 0 ||
            Hoihoi.TouchEnemyCheck ||
            ExpControlCenter.cantTouch)
        {
            return;
        }

        if (_blocker.enabled)
        {
            return;
        }

        var enemy = touched.GetComponentInParent<Enemy>();
        if (enemy)
        {
            int getFlag = Linker.Get<AdvertisementControl>().getCount;
            var enemys = Linker.Get<Enemies>().ReadEnemyCaches().ToArray();
            // An ad is scheduled when the counter reaches 25, the hero is level 3 or above, and
            // the enemy cache list is empty. The counter resets to 0 first, and the ad shows one
            // second later.
            if (getFlag >= 25 && Models.Get<HeroModel>().level >= 3 && enemys.Length == 0) {
                Linker.Get<AdvertisementControl>().getCount = 0;

                StartCoroutine(WaitAd());
            }
            
            // The hero goes after the touched enemy whether or not an ad was scheduled.
            heroManager.hero.FindEnemy(enemy);
        }
    }
    IEnumerator WaitAd()
    {
        // WaitForSeconds uses scaled time, so this delay grows longer when timeScale is lowered.
        yield return new WaitForSeconds(1.0f);
        Linker.Get<AdvertisementControl>().ShowInterstitial();
      
    }
    private void DidSpawnEnemy(Enemy enemy)
    {
         
    }

    private void DidKilledEnemy(Enemy enemy) {
        // Each kill adds a defeat count for that enemy's type and raises the hero's total kill
        // count.
        Linker.Get<Enemies>().AddDefeatCount(enemy.metadata);
        _heroModel.totalKillEnemyCount++;
    }

    private void OnEnemyEntering(object sender, EnemyManager.EnemyEnteringArgs args)
    {
        
    }

    private void OnEnemyExiting(object sender, EnemyManager.EnemyExitingArgs args)
    {
        // Runs in a coroutine, so the exit is handled only after every open dialog has closed.
        StartCoroutine(WaitDialogClose(args));
    }

    private IEnumerator WaitDialogClose(EnemyManager.EnemyExitingArgs args) {
        // Checks once per frame until no dialog is open.
        while (_appDialogs.root.dialogCount > 0) {
            yield return null;
        }
        var enemies = Linker.Get<Enemies>();

        if (enemies.IsNew(args.enemy.metadata)) {
            enemies.Discover(args.enemy.metadata);

            // Only new enemies with GrilType 1 get a dialog. Other new enemies are marked
            // discovered, with no dialog and no unlock check.
            if (args.enemy.metadata.GrilType ==1) {
                // The dialog is queued as an action. When run, it pauses time with timeScale 0,
                // and its close handler resumes time and runs the next queued entry.
                discoverDialogQueue.Enqueue(delegate {

                    Time.timeScale = 0;
                    dialogCreate = true;
                    var dialog = _appDialogs.root.Show<DiscoverNewEnemyDialog>("Discover New Enemy Dialog", false);
                    dialog.Initialize(args.enemy.metadata);
                    dialog.onClose += OnCloseDiscoverNewEnemyDialog;


                    Linker.Get<ExpValueInput>().CheckUnlockCount(args.enemy.metadata);
                      Linker.Get<HomeDialogControl>().CheckSideStoryName();
                });

                // If no discovery dialog is open, the oldest queued entry runs now. Otherwise the
                // entries wait for the current dialog to close.
                if (_appDialogs.root.Get("Discover New Enemy Dialog") == null)
                {
                    discoverDialogQueue.Dequeue()();
                }
            }
        } else {
         
            Linker.Get<ExpValueInput>().CheckUnlockCount(args.enemy.metadata);
              Linker.Get<HomeDialogControl>().CheckSideStoryName();

            // Only for hero level 3 and above.
            if (_heroModel.level >2) {
                //広告モデル系
                Linker.Get<UnityAdsDialogOn>().CheckStart();
            }
          
        }
    }

    Queue<System.Action> discoverDialogQueue = new Queue<System.Action>();
    /// <summary>
    /// Each close restores normal time and opens the next queued discovery dialog, so the dialogs
    /// appear one after another.
    /// </summary>
    void OnCloseDiscoverNewEnemyDialog() {
        dialogCreate = false;
        Time.timeScale = 1;
        if (discoverDialogQueue.Count > 0){
            discoverDialogQueue.Dequeue()();
        }
    }

    private IEnumerator Freezer()
    {
        // Time slows to 0.01 for 0.6 real-time seconds. The wait uses real time because a scaled
        // wait would last 100 times longer.
        Time.timeScale = 0.01f;
        yield return StartCoroutine(RealtimeCoroutine.WaitForSeconds(ATTACK_SLOWMOTION_DURATION));
        Time.timeScale = 1.0f;
    }

    private void HeroStateChanging(object sender, StateChangingEventArgs args)
    {
        
        // During Enter and Exit, touch is turned off and the hero is moved onto the front effect
        // layer. HeroStateChanged undoes both only when Enter finishes.
        if (args.to == "Enter") {
            
            if (toucher) toucher.enabled = false;
            heroManager.hero.transform.parent = _screenEffectFront1.transform;

        } else if (args.to == "Exit") {
            if (toucher) toucher.enabled = false;
            heroManager.hero.transform.parent = _screenEffectFront1.transform;
            heroManager.hero.RefreshDepth();
        }
    }

    private void HeroStateChanged(object sender, StateChangedEventArgs args)
    {
        // Leaving Enter re-enables touch and returns the hero to the movable area. RefreshDepth
        // runs after each reparenting.
        if (args.from == "Enter") {
            if (toucher) toucher.enabled = true;
            if (fieldManager.field.movableArea != null)
                heroManager.hero.transform.parent = fieldManager.field.movableArea.transform;
            heroManager.hero.RefreshDepth();



            int huk = 0;
            huk = PlayerPrefs.GetInt("StageNumber");


            // Applies after tutorial step 20 and from stage 4 on. If the review prompt was turned
            // off for good or its reward was already given, an interstitial is shown; otherwise
            // the review prompt is shown, with a reward offered only if none was given before.
            if (Models.Get<TutorialModel>().current > 20 && huk > 3) { 
                    if (Linker.Get<Reviews>().neverShow || Linker.Get<Reviews>().givedReward)
                    {
                        Linker.Get<AdvertisementControl>().ShowInterstitial();
                    }
            else{
                    bool b = !Linker.Get<Reviews>().givedReward;
                    Linker.Get<Reviews>().Show("levelup", b);
                    }
                PlayerPrefs.SetString("LevelUpStoryEnd", "false");

            }

        } else if (args.from == "Exit") {
            // Leaving Exit runs the ending sequence.
            StartCoroutine("Ending");
        }

    }

    IEnumerator Ending()
    {
        // Only on the first level of a round: the story at index 8 is downloaded, and then the
        // Story screen opens. In every case the dark effect is hidden and the dialogs are cleared
        // afterwards.
        if (_heroModel.isRoundFirstLevel)
        {
            PlayerPrefs.SetString("EnddingStart", "true");
            PlayerPrefs.SetString("EnddingEnd", "false");
            Story.StoryManager storymanger = new Story.StoryManager();
            Story.Stories data = new Story.Stories();


            storymanger.isEndding_FirstFlag = true;
            storymanger.isEndding_FristStory = data.list[8];

            yield return StartCoroutine(StoryDownLoad(data.list[8]));
            Linker.Get<ScreenRoot>().ChangeScreen("Story");
        }

        
        Linker.Get<ScreenDarkChangeEffect>().Hide();

        //このままだとゴミが残るので
        _appDialogs.root.Clear();


    }


    IEnumerator StoryDownLoad(Story.Story story)
    {
        var downloadCenter = GameObject.FindGameObjectWithTag("DownLoadObj").GetComponent<DownLoadCenter>();
        downloadCenter.enabled = true;
        downloadCenter.story = story;
        downloadCenter.Run();
      
        // Checks once per frame until the download center reports Finished.
        while(!downloadCenter.Finished)
        {
            yield return null;
        }
    }


    public void Levelup()
    {
        // Sets the static flag so the next Initialize plays the hero's Enter, then clears all
        // dialogs.
        isLevelup = true;
        heroManager.hero.Levelup();
        _appDialogs.root.Clear();
    }

    static bool isLevelup = false;

    void OnCloseReview(object sender, Reviews.ReviewEventArgs args)
    {
        // Both Never and OK stop future review prompts. Only OK together with giveReward grants
        // the booster.
        if (args.response == ReviewRequestWindow.UserResponse.Never ||
            args.response == ReviewRequestWindow.UserResponse.OK)
        {
            // もう二度と表示しない
            Linker.Get<Reviews>().neverShow = true;
        }

        if (args.response == ReviewRequestWindow.UserResponse.OK && args.giveReward)
        {
            Linker.Get<Inventory>().enemyBooster.Acuire(1);
            Linker.Get<HeroStatusWidget>().Refresh();
            Linker.Get<Reviews>().givedReward = true;

            StartCoroutine(EnemyBoosterAcuireDialogCoroutine());
        }
    }

    IEnumerator EnemyBoosterAcuireDialogCoroutine()
    {
        // すぐにダイアログを出すとレビューの感謝ダイアログと被るので2秒待つ
        yield return new WaitForSeconds(2.0f);

        // 他のダイアログが表示されてたら終了するまで待つ
        while (Linker.Get<AppDialogs>().root.dialogCount > 1) yield return null;

        dialogCreate = true;

        var dialog  = Instantiate(colongeGiveDialog) as GameObject;
        dialog.transform.parent = GameObject.FindGameObjectWithTag("AppDialog").transform;
        dialog.transform.localPosition = Vector3.zero;
        dialog.transform.localScale = Vector3.one;
        // The new dialog's panel gets an explicit depth of 100002. dialogCreate is true only while
        // the dialog is being built.
        dialog.GetComponent<UIPanel>().depth = 100002;
        dialogCreate = false;
    }

    /// <summary>
    /// 端末の戻るボタンを押した際の処理
    /// </summary>
    public void ScreenBack()
    {
        Debug.LogWarning("ScreenBack");

        // Only one exit dialog is shown at a time. The reference is cleared when the user answers,
        // which allows a new one.
        if (androidExitDialog != null)
        {
            return;
        }

        androidExitDialog = Linker.Get<AppDialogs>().root.Show<ConfirmDialog>("Confirm Dialog", false);
        androidExitDialog.title = Localization.Get("QUIT_WINDOW_TITLE");
        androidExitDialog.body = Localization.Get("QUIT_WINDOW_BODY");
        androidExitDialog.yes = Localization.Get("QUIT_WINDOW_YES");
        androidExitDialog.no = Localization.Get("QUIT_WINDOW_NO");
        androidExitDialog.onSelect += delegate(bool yes) {
            androidExitDialog = null;
            if (yes) {
                Quit();
            }
        };
    }
    private ConfirmDialog androidExitDialog;

    public static void Quit()
    {
        Application.Quit();
    }


}
