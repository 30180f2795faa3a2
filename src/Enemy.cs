/*
 * Drives one field enemy: public methods such as Enter, Damage, GoAway and Erase only switch
 * StateManager to a named state, and separate state components do the work and report back through
 * CharacterMessage. OnCharacterMessage turns those messages into the next state, which gives the
 * walk/idle cycle and the return to Idle after entering or appealing. Every frame the live
 * position is copied into cache, the FieldEnemyCache record that Enemies stores, and the shadow,
 * which sits beside the enemy rather than under it, is destroyed along with it.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Enemy : Character, IAnimatable {
	public StateManager stateManager;
	public UISprite sprite;
	public CharacterAnimator animator;
	public CharacterFlip flip;
	public CharacterSpeaker speaker;
	public CharacterMessageTimer messageTimer;
	public Chaser chaser;
	public Shooter shooter;
	public FieldEnemyCache cache;

	Transform _cachedTransform;
	EnemyMetadata _metadata;
	Shadow _shadow;
	Character _aimedBy;
	Vector3 toPos;

	
	/// <summary>
	/// Setting metadata also hands it to the animator, so the animator reads the same metadata as
	/// the enemy.
	/// </summary>
	public EnemyMetadata metadata { get { return _metadata; } set {
		_metadata = value;
		this.animator.characterMetadata = value;
	}}
	public string state { get { return stateManager.currentStateName; }}
	public Shadow shadow { get { return _shadow; } }

	new public Area movableArea { get {
		return base.movableArea;
	}
		set {
			base.movableArea = value;
	}}

	/// <summary>
	/// Each event starts with an empty delegate, so it can be raised without a null check even when
	/// nothing has subscribed.
	/// </summary>
	public event EventHandler<EventArgs> willKilled = delegate{};
	public event EventHandler<EventArgs> onErase = delegate{};
	public event EventHandler<MessageArgs> onMessaging = delegate{};

	void Awake()
	{
		_cachedTransform = transform;

		chaser.onActivate += OnChaserActivate;
		chaser.onDeactivate += OnChaserDeactivate;

	}

	void Start()
	{
		stateManager.stateChanging += OnStateChanging;
		stateManager.stateChanged += OnStateChanged;

		gameObject.transform.localScale = Vector3.one * 0.8f;
	}

	void Update()
	{
		cache.position = _cachedTransform.position;
	}

	void OnDestroy()
	{
		if (_shadow) {
			Destroy(_shadow.gameObject);
		}
	}

	void OnStateChanging (object sender, StateChangingEventArgs a)
	{
		if (a.to == "Walk" || a.to == "Idle") {

		}else {
			messageTimer.Stop();
		}
	}

	void OnStateChanged (object sender, StateChangedEventArgs a)
	{
		if (Debug.isDebugBuild) {
		}
	}


	Shadow CreateShadow()
	{
		var shadowObject = Instantiate(Resources.Load("Home/Shadow")) as GameObject;
		var shadow = shadowObject.GetComponent<Shadow>();
		var shadowTransform = shadow.transform;
		shadow.positionTracer.target = transform;
		// The shadow is parented to the enemy's parent, not to the enemy, so OnDestroy has to
		// destroy it explicitly.
		shadowTransform.parent = transform.parent;
		shadowTransform.localScale = Vector3.one;
		shadow.name = this.name + " " + shadow.name;

		return shadow;
	}

	public void FixDepth(bool yes)
	{
		var pp = sprite.GetComponent<PositionToDepth>();
		pp.enabled = !yes;
	}

	public bool IsAimed(Character sender)
	{
		return _aimedBy == sender;
	}
	public void Aim(Character sender)
	{
		this._aimedBy = sender;
		stateManager.ChangeState("Aimed");
	}
	public void CancelAim(Character sender)
	{
		// Ignored while in Damage or Erase, so a hit enemy is not pulled back to Idle by a
		// cancelled aim.
		if (isDamaged) {
			return;
		}

		animator.spriteAnimator.Sprite.collider.enabled = true;
		this._aimedBy = null;
		Idle();
	}

	public bool isDamaged { get {
		return stateManager.currentStateName == "Damage" || stateManager.currentStateName == "Erase";
	}}



	public void Enter()
	{
		stateManager.ChangeState("Enter", new Hashtable{{"enemy", this}});
	}

	public void Damage(Character sender)
	{
		willKilled(this, EventArgs.Empty);
		stateManager.ChangeState("Damage");
	}
	public void GoAway()
	{
		CharacterMessage("exiting");
		stateManager.ChangeState("Go Away");
	}
	public void Erase()
	{
		stateManager.ChangeState("Erase");
		onErase(this, EventArgs.Empty);
	}
	public void Idle()
	{
		stateManager.ChangeState("Idle");
	}
	public void Walk()
	{
		stateManager.ChangeState("Walk");
	}
	public void Freeze()
	{
		stateManager.ChangeState("Freeze");
	}
	public void PlayAnimation(string animationName)
	{
		var timeScale = 1f;
		// Idle maps to the Stand clip and Windy plays at triple speed; when the checker's Status
		// is false, Windy becomes Walk but keeps timeScale 3, so PlayAnimation("Windy") then loops
		// Walk at 3x.
		if (animationName == "Idle") {
			animationName = "Stand";
		}else if (animationName == "Windy") {
			timeScale = 3f;
		}
		if(!Linker.Get<AdultRemoteChecker>().Status && animationName == "Windy"){ animationName = "Walk";}
		var loop = animationName == "Walk" || animationName == "Windy";
		animator.PlayAnimation(animationName, loop, timeScale);
	}

	public void EnemyGoAwayState(Vector3 to)
	{
		toPos = to;
	}

	public void goAwayStart()
	{
		// toPos is the zero vector unless EnemyGoAwayState(Vector3) has set it beforehand.
		StartCoroutine("moveStart",toPos);
	}
	IEnumerator moveStart(Vector3 to)
	{
		chaser.speed = 0.02f;
		chaser.freezeZ = true;
		chaser.Chase(to);
		yield return null;
	}

	protected override void OnCharacterMessage(string msg)
	{
		onMessaging(this, new MessageArgs(msg));

		// walk_complete and idle_complete alternate Walk and Idle; appeal_trigger is ignored while
		// damaged; entering and exiting change nothing; any other message, such as complete_enter
		// or appeal_complete, returns the enemy to Idle.
		if (msg == "entering" || msg == "exiting") {

		} else if (msg == "walk_complete") {
			Idle();
		} else if (msg == "idle_complete") {
			Walk();
		} else if (msg == "appeal_trigger") {
			if (isDamaged) {
				return;
			}
			stateManager.ChangeState ("Appeal");
		} else {
			Idle();
		}
	}

	void OnChaserActivate()
	{
	}

	void OnChaserDeactivate()
	{
	}

	public class MessageArgs : EventArgs {
		public string message;
		public MessageArgs(string message)
		{
			this.message = message;
		}
	}
}
