/*
 * Runs the pick-at-snack button. Each click while the enemy count is below the per-wave limit adds
 * 1/30 to a progress bar, spawns a rising effect and restarts a one-second countdown. When the bar
 * is full, it resets and spawns one random enemy. After the countdown reaches zero, Update drains
 * the bar. The button tint shows whether clicks count and whether it is held. A static flag marks
 * recent clicks for half a second.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;


//摘み食いボタンのスリップ数を制限させた
//ちなみに閾値はマジックナンバーになっているので、Sliderとあわせたい
public class hoihoiButton : MonoBehaviour
{

	[UnityEngine.SerializeField]
	private UIProgressBar bar;

	[UnityEngine.SerializeField]
	private EnemyManager enemyManager;
	
	[UnityEngine.SerializeField]
	private GameObject Effect;
	
    UISprite hoihoi;
		
	[UnityEngine.SerializeField]
	private TweenColor _color;
	
	/// <summary>
	/// Holds the grey used at the enemy cap and the normal white. Start fills both.
	/// </summary>
	private Color[] color = new Color[2];


	private bool isDown = false;



   /// <summary>
   /// Static, so every instance reads and writes the same recent-click flag.
   /// </summary>
   static bool CannotTouchEnemy = false;
   public bool TouchEnemyCheck{ 
	   get{ 
		   return (CannotTouchEnemy);
	   } 
	   
	   set{
		   CannotTouchEnemy=value;
	   }
	   
   }
   
	/// <summary>
	/// 敵湧き終了数の制限数を定義
	/// </summary>
	private int maxPerWaveEnemy;

	
	/// <summary>
	/// Each click replaces this timer. It stays null until the first click, so no draining happens
	/// before then.
	/// </summary>
	private CountDownTimer _timer;
	
	//カウントダウンするタイマーの時間
	private float timeCount = 2;
	
	// Use this for initialization
	void Start ()
	{
		if (bar == null) 
		{
			UnityEngine.Debug.LogError("Bar is null");
		}
		bar.value = 0;
		
		// Read once at Start. A later change to the constant does not reach this button.
		maxPerWaveEnemy = Constants.Enemy.maxPerWave;
		
		
		//灰色と通常色を半透明にしない王数
		hoihoi= gameObject.GetComponent<UISprite>();
		color [0] = new Color (0.5f, 0.5f, 0.5f);
		color [1] = new Color (1, 1, 1);
	}

	/// <summary>
	/// The flag is set even when the click is refused at the enemy cap.
	/// </summary>
	void OnClick ()
	{	
		
		//タッチに触れたかのチェックに使用
		TouchEnemyCheck = true; 
		// Cancels pending resets started by name, so the half-second window restarts from this
		// click.
		StopCoroutine ("TouchEnemyCheckToFalse");




		if(EnemyCreateCheck())
		{
		
		
		// Set before the timer starts, so each click gives one second before draining begins. The
		// initial value of 2 is replaced on the first counted click.
		timeCount = 1;
		//ゲージ＋＋処理
		bar.value += 1f / 30f;
		
		GameObject effect = Instantiate (Effect) as  GameObject;
		effect.transform.parent = this.transform;
		effect.transform.localScale = Vector3.one * 0.28f;
		effect.transform.localPosition = new Vector3 (UnityEngine.Random.Range (-35f, 35f), UnityEngine.Random.Range (0f, 10f), 0);
		effect.GetComponent<TweenPosition> ().from = effect.transform.localPosition;
		effect.GetComponent<TweenPosition> ().to = new Vector3 (effect.transform.localPosition.x, 100, 0);
		
		UnityEngine.Object se = UnityEngine.Object.Instantiate (UnityEngine.Resources.Load ("Audio/SE hoihoiButton"));
		
		
		
		// The timer measures against Time.time, so it follows scaled game time.
		_timer = CountDownTimer.StartNew (timeCount, () => {
			return (UnityEngine.Time.time);
		});
		
		
		//ゲージ満了時の処理
		if (bar.value >= 1.0) {
			
				// About 30 counted clicks fill the bar. It returns to zero before a single enemy
				// is added.
				bar.value = 0;
			
			//一人ずつ生成
			enemyManager.AddEnemyByRnadom ();
			UnityEngine.GameObject hoihoiComplete = Instantiate(Resources.Load ("Audio/SE hoihoiComplete")) as GameObject;
				
				
				
			}//end if
		
		}//end if
		
		
		
		
	}
	/// <summary>
	/// 摘み食いボタンを時保持8している際の色変 
	/// </summary>
	/// <param name="press">If set to <c>true</c> press.</param>
	void OnPress (bool press)
	{
		// isDown only changes the tint in Update. It has no effect on clicks.
		if (press)
		{
			
			isDown = true;
		} else
		{
			
			isDown = false;
		}
		
		
		
		
	}
	


	void Update ()
	{



		// At the enemy cap, the button shows grey. Otherwise the white from color[1] is replaced
		// on the same frame by pink while pressed or white while released.
		if(EnemyCreateCheck())
		{
			hoihoi.color = color[1];

			if (isDown) {

				hoihoi.color = new Color(1, 0.5f, 1);

			}
			
			else
			{
				hoihoi.color = Color.white;
			}
		}

		else
		{

			hoihoi.color = color[0];
		}

		
		
		//摘み食い（ゲージバー）を一定間隔で減算する処理	
		if (_timer != null && _timer.isZero  ) {
			if (bar.value > 0) {
				bar.value -= 0.01f;
			} else {
				bar.value = 0f;
			}
		}
		
		//タッチチェックを戻す。
		if (TouchEnemyCheck == true) {
			// A new reset coroutine starts on each frame while the flag is true. The first one to
			// finish clears the flag 0.5 s later.
			StartCoroutine("TouchEnemyCheckToFalse");
		}

	}

	IEnumerator TouchEnemyCheckToFalse ()
	{
		yield return new WaitForSeconds (.5f);
		TouchEnemyCheck = false;
	}


	 /// <summary>
	 /// Returns true only while the manager holds fewer enemies than the per-wave limit.
	 /// </summary>
	 bool EnemyCreateCheck()
	{
		if(enemyManager.enemies.Count >= maxPerWaveEnemy)
		{
			return (false);
		}
		else
		{
			return (true);
		}

	}


}
