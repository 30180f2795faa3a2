/*
 * Yes/no dialog offering a video ad in return for filling the field with enemies. Yes greys out
 * and disables both buttons and asks YoumiU3dDemo to show a video; OnCloseUnityAds then either
 * tops up enemies and closes, or re-enables the buttons on failure. Each exit path goes through
 * Close, which releases the LoadingBlocker, records the end time with UnityAdsDialogControl and
 * destroys the dialog object.
 */
using UnityEngine;
using System.Linq;
using System;

public class VideoAdDialog : MonoBehaviour
{
    public UILabel titleLabel,
                   bodyLabel,
                   yesButtonLabel,
                   noButtonLabel;
    public UISprite yesSprite,
                    noSprite;
    public BoxCollider yesCollider,
                       noCollider;

    private LoadingBlocker _blocker;
    private Result _result;

    public event Action<Result> onClose = (a) => { };

    YoumiU3dDemo youmiU3dDemo;

    public string title
    {
        set { titleLabel.text = value; }
    }
    public string body
    {
        set { bodyLabel.text = value; }
    }
    public string yes
    {
        set { yesButtonLabel.text = value; }
    }
    public string no
    {
        set { noButtonLabel.text = value; }
    }

    void Start()
    {
        _result = new Result();
        _blocker = Linker.Get<LoadingBlocker>();
        Debug.Log("Start cache for chartbo\tost");
        youmiU3dDemo = Camera.main.GetComponent<YoumiU3dDemo>();
    }
    void ButtonEnable()
    {
        yesSprite.color = Color.white;
        yesCollider.enabled = true;
        noSprite.color = Color.white;
        noCollider.enabled = true;
    }

    void ButtonDisable()
    {
        yesSprite.color = new Color(0.5f, 0.5f, 0.5f);
        yesCollider.enabled = false;
        noSprite.color = new Color(0.5f, 0.5f, 0.5f);
        noCollider.enabled = false;
    }

    public void OnSelectYesOrNo(TouchReporter.ClickArgs args)
    {
        // The clicked object's name selects the branch; any name other than Yes or No is ignored.
        var selected = args.sender.name;
        if (selected == "Yes")
        {
            ButtonDisable();
            youmiU3dDemo.ShowVideo();
            
        }
        else if (selected == "No")
        {
            Debug.Log("close______ ");
            Close();
        }
    }
	
    /// <summary>
    /// On failure the dialog stays open with working buttons, so the player can try again or
    /// decline.
    /// </summary>
    public void OnCloseUnityAds(bool success){
        Debug.Log("hello  here is me--------------------");
        if(success)
            Debug.Log("--------gooddd here is true--------------------");
        else
            Debug.Log("--------gooddd here is false--------------------");
        if(success)
        {
            Debug.Log("dialog111Before here is null--------------------");
            GiveBounsEnemy();
            Debug.Log("dialog111End here is null--------------------");
        }
        else
        {
            Debug.Log("dialogBefore here is null--------------------");
            ButtonEnable();
            Debug.Log("dialogEnd here is null--------------------");
        }
    }

    void GiveBounsEnemy()
    {
        HomeScreen s_homeScreen = Linker.Get<HomeScreen>();
        FieldEnemyCache[] caches = Linker.Get<global::Enemies>().ReadEnemyCaches().ToArray();
        // Tops the cache up to 10: with 7 caches, need is 3 and AddEnemyByRnadom runs three times;
        // with 10 or more nothing is added. Close runs in both branches.
        if (caches.Length < 10)
        {
            int need = 10 - caches.Length;
            for (int i = 0; i < need; i++)
            {
                Linker.Get<EnemyManager>().AddEnemyByRnadom();
            }
            Close();
        }
        else
        {
            Close();
        }

        
    }

    public void Close()
    {
        _blocker.enabled = false;
        // Reached from both the No button and a successful video, so the end time is recorded
        // either way.
        Models.Get<UnityAdsDialogControl>().SetPreviousEndTime();
        Destroy(gameObject);
    }

    public class Result
    {
        public bool isCompleted = false;
        public bool isFailed = false;
    }
}
