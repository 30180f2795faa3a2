/*
 * Plays a story line by line. Play clears the textures and any loaded bundles, then loads the SE,
 * voice and character asset bundles from persistentDataPath in that order before starting _Play.
 * For each Line, _Play swaps the background and character textures, fading when the background
 * changes, plays the voice and feeds the text to the word manager. It then waits either for the
 * voice and text to finish in auto mode or for clicks. After the last line the bundles are
 * unloaded and a fade-out starts; Finished is raised from OnFadeOutFinished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Story
{
	/// <summary>
	/// ストーリー再生
	/// </summary>
	public class StoryPlayer : MonoBehaviour
	{
		private const string TEXTURE_PATH = "Story/Texture";

		[SerializeField]
		private UITexture background;
	
		[SerializeField]
		private UITexture leftChar;
	
		[SerializeField]
		private UITexture centerChar;
	
		[SerializeField]
		private UITexture rightChar;

	
		[SerializeField]
		private UILabel Name;
		[SerializeField]
		private UILabel text;
		[SerializeField]
		private TweenAlpha fadeOut;
		
		[SerializeField]
		private StoryWordManager wordManager;
		
		[SerializeField]
		private StoryEffect effect;
		
		[SerializeField]
		private float showWordWaitTime = 0.09f;
		
		[SerializeField]
		private TweenAlpha fadeIn_Story;
		
		[SerializeField]
		private TweenAlpha fadeOut_Story;
	
		[SerializeField]
		private bool showWordUnits;

		/// <summary>
		/// Set by OnClick and reset when each ClickWait starts, so only a click made during a wait
		/// advances the story.
		/// </summary>
		private bool click;
		private bool effectFinished;
		/// <summary>
		/// When true, lines advance through WaitPlay and OnClick is ignored.
		/// </summary>
		private bool ClickAuto;
		private bool nextWord;
		private bool actionStart;
		private bool grilEffect;

		public AudioSource audioSource;
		public TweenPosition centerMoveControl;
		public TweenPosition leftMoveControl;
		public TweenPosition rightMoveControl;
		/// <summary>
		/// The single effect instance placed beside a character texture. It is replaced by
		/// SetGrilEffect and destroyed on a background change, on a line without the effect, and at
		/// the end.
		/// </summary>
		private GameObject CenterGrilEffectObj;
		public UISlider debugBar;
		public UITexture uchiwaTexture;
		
		/// <summary>
		/// Loaded during each Play and unloaded with their assets both before the next Play and
		/// after the last line.
		/// </summary>
		private AssetBundle voiceBundle;
		private AssetBundle seBundle;
		private AssetBundle charBundle; 
		
		public event EventHandler Finished;
		
		private const string ARUHITO_FILE_NAME = "char_000";
		private const string ARUHITO_CHAR_NAME = "ある人";
		private const string DEBU_CHAR_NAME = "意識の高いデブ";

		private void Awake()
		{
			effect.Finished += HandleEffectFinished;
		}

		private void Start()
		{
			Linker.Get<AdvertisementControl>().HideBanner();
		}

		void HandleEffectFinished (object sender, EventArgs e)
		{
			effectFinished = true;
		}
		
		const string VOICE_PATH = "Audio/Voice/main_0";
		const string STORYTEXTURE_PATH = "Story/Texture/";
		/// <summary>
		/// Last image name shown in each slot, indexed by the saveIndex that LoadTexture receives:
		/// 0 background, 1 left, 2 center, 3 right.
		/// </summary>
		private string[] imageNames = new string[] { string.Empty , string.Empty , string.Empty , string.Empty };
		private bool touchLock = true;

		/// <summary>
		/// ストーリー再生開始。
		/// </summary>
		/// <param name="story">再生するストーリー。</param>
		public void Play(Story story)
		{
			// Hides the end-of-story fade sprite and stops all coroutines, including a previous
			// _Play, so a new call replaces any story still playing.
			fadeOut.GetComponent<UISprite>().color = new Color(0.0f,0.0f,0.0f,0.0f);
			StopAllCoroutines();
			background.mainTexture = null;
			leftChar.mainTexture = null;
			centerChar.mainTexture = null;
			rightChar.mainTexture = null;

			// Bundles from an earlier Play are released before the loaders assign new ones.
			UnloadSeBundle();
			UnloadVoiceBundle();
			UnloadCharBundle();

			StartCoroutine(AssetBundleLoad(story));
		}

		private IEnumerator LoadSeAssetBundle()
		{
			var path = "file://" + Application.persistentDataPath + "/SE.unity.3d";
			
			WWW www = new WWW(path);
			yield return www;
			
			// A failed load leaves seBundle null, and PlayVoice then skips any clips that would
			// come from it.
			if(string.IsNullOrEmpty(www.error))
			{
				seBundle = www.assetBundle;
			}
			www.Dispose();
		}

		/// <summary>
		/// Story1 loads no voice bundle, and Story10 and Story11 share the Story9 bundle. Other
		/// stories use a bundle named after the story; for Story8, when the AdultRemoteChecker
		/// status is false, this becomes Story8_iOS.unity.3d.
		/// </summary>
		private IEnumerator LoadVoiceAssetBundle(Story story)
		{
			if(story._Name == "Story1")
			{
				Debug.Log("this is Story1");
				yield break;
			}
			
			string path;
			if(story._Name == "Story10" || story._Name == "Story11")
			{
				path = "file://" + Application.persistentDataPath + "/Story9.unity.3d";
			}
			else
			{
				path = "file://" + Application.persistentDataPath + "/" + story._Name;
				if(story._Name == "Story8" &&  !(Linker.Get<AdultRemoteChecker>().Status))
				{
					path = path + "_iOS";
				}
				path = path + ".unity.3d";
			}
			
			WWW www = new WWW(path);
			yield return www;
			
			if(string.IsNullOrEmpty(www.error))
			{
				voiceBundle = www.assetBundle;
			}
			www.Dispose();
		}

		private IEnumerator LoadCharAssetBundle()
		{
			var path = "file://" + Application.persistentDataPath + "/Char.unity.3d";
			
			WWW www = new WWW(path);
			yield return www;
			
			if(string.IsNullOrEmpty(www.error))
			{
				charBundle = www.assetBundle;
			}
			www.Dispose();
		}

		private void HideBanner()
		{
			Linker.Get<AdvertisementControl>().HideBanner();
		}

		/// <summary>
		/// The three loads run one after another, so _Play starts only once each has been tried. A
		/// failure leaves the matching field null rather than stopping playback.
		/// </summary>
		private IEnumerator AssetBundleLoad(Story story)
		{
			yield return StartCoroutine(LoadSeAssetBundle());
			yield return StartCoroutine(LoadVoiceAssetBundle(story));
			yield return StartCoroutine(LoadCharAssetBundle());
			HideBanner();
			StartCoroutine(_Play(story));
		}

		/// <summary>
		/// Ends once the word manager shows all of the text and, if a voice AudioSource exists, it
		/// has stopped playing; it then pauses 0.4 seconds.
		/// </summary>
		private IEnumerator WaitPlay(StoryWordManager word)
		{	
			nextWord = word.IsAllVisible;
			if(audioSource == null)
			{
				while (!nextWord) 
				{
					nextWord = word.IsAllVisible;
					yield return null;
				}
			}
			else
			{
				while (audioSource.isPlaying || !nextWord ) 
				{
					nextWord = word.IsAllVisible;
					yield return null;
				}	
			}
			
			yield return new WaitForSeconds(0.4f);
			yield break;
		}
		
		private IEnumerator _Play(Story story)
		{
			// Each line first waits 0.1 seconds and destroys the previous voice player, so two
			// voices never overlap.
			foreach (Line line in story.list) 
			{ 		
				yield return new WaitForSeconds(0.1f);
				DestoryVoice ();

				UchiwaTexture(line);

				// ストーリー背景が変わるばあい。フェードアウトとフェードイン。メモリ管理上必要。
				if (line.bgChange == "One") {
					// Waits until the fade-out object is deactivated, for example by
					// FadeInCheckOut, and loads the new background and center character while the
					// screen is covered.
					FadeOutCheckOut ();
					if (CenterGrilEffectObj) {
						Destroy (CenterGrilEffectObj);
					}
					yield return StartCoroutine (FadeOutWait ());
					LoadTexture (background, line.bg , line.charName,0, false, false, "effect");
					LoadTexture (centerChar, line.center , line.charName,2, false, false, "effect");
					yield return new WaitForSeconds (0.5f);
				} 
				
				
				PlayVoice (story , line);
				Name.text = line.charName;
				wordManager.SetText (line.text , showWordUnits , showWordWaitTime);

				

				// Each flag is on only when the field is exactly "One"; any other value, including
				// null, turns it off.
				grilEffect = (line.grilEffect == "One");
				actionStart = (line.jump == "One");
				if(! grilEffect && CenterGrilEffectObj){
					Destroy (CenterGrilEffectObj);
				}

				// All four slots are loaded on every line. An empty name leaves a slot unchanged
				// and "delete" clears it, so a line only needs to list what changes.
				LoadTexture(background, line.bg, line.charName,0 , false , false , "effect");
				LoadTexture(leftChar, line.left, line.charName,1, actionStart, false, "effect");
				LoadTexture(centerChar, line.center, line.charName,2, actionStart, grilEffect, line.grilEffectType);
				LoadTexture(rightChar, line.right, line.charName,3, actionStart, false, "effect");




				// Continues at once when the fade-in object is already inactive; FadeEnd is what
				// deactivates it.
				yield return StartCoroutine (FadeInWait ());
				PlayBGM (line.bgm);
				
				if(ClickAuto) 
				{
					yield return StartCoroutine ("WaitPlay" , wordManager );
				}
				else 
				{
					// With a wait time of zero, the whole text is shown before waiting for a
					// click.
					if(showWordWaitTime == 0)
					{
						wordManager.ShowAll ();	
					}
					
					yield return StartCoroutine(ClickWait ());
					
					// In word-by-word mode, a click while text is still appearing only completes
					// the text, and a second click advances.
					if (showWordUnits && !wordManager.IsAllVisible) 
					{
						wordManager.ShowAll ();
						yield return StartCoroutine(ClickWait ());
					}
				}
			}
			// Finished is not raised here; it comes later from OnFadeOutFinished, once the started
			// fade has ended.
			Destroy (CenterGrilEffectObj);
			UnloadVoiceBundle();
			UnloadSeBundle();
			UnloadCharBundle();

			fadeOut.ResetToBeginning ();
			fadeOut.PlayForward ();
			
			wordManager.ClearText();
			Name.text = string.Empty;
		}
		
		private IEnumerator EffectWait()
		{
			for (;;)
			{
				if (effectFinished)
				{
					break; 
				}
				yield return null;
			}
		}
	
		/// <summary>
		/// Resets click and then polls every frame, so a click made before the wait began does not
		/// count.
		/// </summary>
		private IEnumerator ClickWait()
		{
			click = false;
	
			for (;;)
			{
				if (click)
				{
					break;
				}
				yield return null;
			}
		}
		private IEnumerator FadeOutWait()
		{
			for( ; ; )
			{
				if(!fadeOut_Story.gameObject.activeSelf)
				{
					break;
				}
				
				yield return null;
			}
			
			StopCoroutine("FadeOutWait");
			yield break;
		}
		private IEnumerator FadeInWait()
		{
			for( ; ; )
			{
				if(!fadeIn_Story.gameObject.activeSelf)
				{
					break;
				}
				
				yield return null;
			}
			StopCoroutine("FadeInWait");
			yield break;
		}
		
		private void SetScale(UITexture texture, string imageName)
		{
			if(imageName == ARUHITO_FILE_NAME)
			{
				texture.transform.localScale = new Vector3(0.6f , 0.6f , 1.0f);
			}
			else
			{
				texture.transform.localScale = Vector3.one;
			}
		}
		
		private void SetColor(UITexture texture ,string charName, int saveIndex)
		{
			if(saveIndex != 0 && imageNames[saveIndex] != string.Empty)
			{
				if(imageNames[saveIndex] == ARUHITO_FILE_NAME)
				{
					if(charName == ARUHITO_CHAR_NAME)
					{
						texture.color = Color.white;
					}
					else
					{
						texture.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
				else
				{
					if(charName == DEBU_CHAR_NAME)
					{
						texture.color = Color.white;
					}
					else
					{
						texture.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
			}
		}

		/// <summary>
		/// Destroys any earlier effect, then loads the named prefab from Resources and places it
		/// under the texture's parent at 0.6 scale. The offset is width/1.2 − width across and
		/// height/2.2 up; a 600 by 880 texture gives x −100 and y 400. If the prefab is missing,
		/// the method returns after the old effect is already gone.
		/// </summary>
		private void SetGrilEffect(UITexture texture , string effectObjName = "effect"){

			Destroy (CenterGrilEffectObj);
			var texture_X = texture.width / 1.2f - texture.width;
			var texture_Y = texture.height / 2.2f;
			UnityEngine.Object obj = Resources.Load ("Effects/JK Effect/" + effectObjName);
			if(obj == null)return;
			CenterGrilEffectObj = Instantiate (obj) as GameObject;
			CenterGrilEffectObj.transform.parent = texture.transform.parent;
			CenterGrilEffectObj.transform.localScale = Vector3.one * 0.6f;
			CenterGrilEffectObj.transform.localPosition = Vector3.zero;
			CenterGrilEffectObj.transform.localPosition = new Vector3(texture_X,texture_Y, 0);

		}
		
		/// <summary>
		/// Names starting with bg_ map to the bg folder with a .jpg extension, and all other names
		/// to char with .png; for example "bg_room" becomes bg_room.jpg under bg.
		/// </summary>
		private string GetStreamingAssetsPath(string imageName)
		{
			if(imageName.StartsWith("bg_"))
			{
				return Path.Combine("bg", Path.ChangeExtension(imageName, "jpg"));
			}
			
			return Path.Combine("char", Path.ChangeExtension(imageName, "png"));
		}
 
		/// <summary>
		/// Null or empty names leave the texture alone, and "delete" clears it along with its
		/// imageNames slot. Otherwise the image comes from the char bundle, set to bilinear,
		/// clamped and anisotropic level 16. When the bundle lacks it, the image is loaded from
		/// streaming assets through a callback. In both cases the texture is resized to the image's
		/// pixels and the slot records the name.
		/// </summary>
		private void LoadTexture(UITexture texture,  string imageName, string charName, int saveIndex ,bool play = false , bool GrilEffect = false , string effectName = "effect" )
		{

			if (!string.IsNullOrEmpty (imageName)) 
			{
				// delete の場合隠す。
				if (imageName == "delete") 
				{
					texture.mainTexture = null;
					texture.Update ();
					imageNames [saveIndex] = string.Empty;
				}
				else 
				{
					
					var CommonFunc = new Action<Texture>((Texture result) => {
						texture.mainTexture = result; 
						texture.width = result.width;
						texture.height = result.height;
						texture.Update ();
						imageNames [saveIndex] = imageName;
					});
				 	
					Texture resource = null;

					if(charBundle != null)
					{
						resource = charBundle.Load (imageName) as Texture;
					}

					if (resource != null) 
					{
						resource.filterMode = FilterMode.Bilinear;
						resource.anisoLevel = 16;
						resource.wrapMode = TextureWrapMode.Clamp;
						CommonFunc (resource);
					} 
					else 
					{
						// This callback can run after the method has returned, so the effect is
						// placed again once the texture's width and height are final.
						Linker.Get<TextureStreamingAssetsLoader> ().Load (GetStreamingAssetsPath (imageName), false, result => {
							CommonFunc (result);
							if (GrilEffect) {
								SetGrilEffect (texture , effectName);
							}
						});
					}

					
				}
			} 

			SetColor (texture, charName, saveIndex);

			// Grilをふわふわさせるため
			if (GrilEffect) {
				SetGrilEffect (texture , effectName);
			}
			// play gives the character a short bob through SetCharTween.
			if (play) {
				SetCharTween (texture.gameObject);
			}

		}

		private void UchiwaTexture(Line line)
		{
			// Shows the illustration only on the line with this voice id, at half scale after
			// MakePixelPerfect; every other line clears it.
			if(line.playerVoice == "main_01_14")
			{
				Linker.Get<TextureStreamingAssetsLoader>().Load(GetStreamingAssetsPath("illust_uchiwa"), false, result =>
				                                                {
					uchiwaTexture.mainTexture = result;
					uchiwaTexture.gameObject.transform.localPosition = new Vector3(0,20,0);
					uchiwaTexture.MakePixelPerfect();
					uchiwaTexture.gameObject.transform.localScale = new Vector3(0.5f, 0.5f,1.0f);
				});
			}
			else
			{
				uchiwaTexture.mainTexture = null;
			}
		}

		/// <summary>
		/// Picks the tween by GameObject name: centerChar and leftChar each have their own, and any
		/// other name uses the right tween. A TweenPosition is added on first use when none is
		/// assigned.
		/// </summary>
		private void SetCharTween(GameObject texture){
			if (texture.name == "centerChar") {
				if (centerMoveControl == null) {
					centerMoveControl = texture.AddComponent <TweenPosition> ();
				}
				StartCoroutine ("GrilTextureMove" , centerMoveControl);
			}else if (texture.name == "leftChar") {
				if (leftMoveControl == null) {
					leftMoveControl = texture.AddComponent <TweenPosition> ();
				}
				StartCoroutine ("GrilTextureMove" , leftMoveControl);
			} else {
				if (rightMoveControl == null) {
					rightMoveControl = texture.AddComponent <TweenPosition> ();
				}
				StartCoroutine ("GrilTextureMove" , rightMoveControl);
			}
		}
		/// <summary>
		/// Ping-pongs toward y −10 with 0.12-second legs and disables the tween after 0.24 seconds,
		/// giving one down-and-back cycle. Only "to" is set, so "from" keeps whatever value the
		/// tween already had.
		/// </summary>
		IEnumerator GrilTextureMove(TweenPosition obj){
			var box = obj.gameObject;
			var posbox = obj.transform.localPosition;
			var targetY = -10f;
			

			obj.to = new Vector3 (0f, targetY , 0f);
			obj.duration = 0.12f;
			obj.style = UITweener.Style.PingPong;
			obj.enabled = true;

			yield return new WaitForSeconds (obj.duration * 2);
			obj.enabled = false;

			yield break;
		}
		
		private void PlayBGM(string name)
		{
			// Null or empty names keep the current music.
			if(string.IsNullOrEmpty(name))
			{
				return;
			}
			
			if(name == "bgm_main_pro")
			{
				Linker.Get<AudiosControlCenter>().playProBgm(name);
			}
			else
			{
				Linker.Get<AudiosControlCenter>().playBgm(name);
			}
		}

		/// <summary>
		/// For main stories the number is the last character of _Name, so Story2 gives 2, while
		/// Story10 and Story11 give 0 and 1 and rely on the explicit name checks. Side stories and
		/// these main stories use the line's voice id: ids containing main_01 load from Resources,
		/// and all others from the bundles. Remaining main stories load from Resources under the
		/// VoiceIndex folder, with _iOS added when the AdultRemoteChecker status is false.
		/// </summary>
		private void PlayVoice(Story story, Line line)
		{
			string fileName;
			int number = 0;
			
			if(!story.isSideStory)
			{
				var textNumberBox = story._Name;
				number = int.Parse(textNumberBox.Substring(textNumberBox.Length - 1));
			}
			
			if (story.isSideStory || number > 1 || story._Name == "Story9" || story._Name == "Story10" || story._Name == "Story11")
			{	
				fileName = line.playerVoice;
				if (fileName.IndexOf("main_01") != -1)
				{
					fileName = "Audio/Voice/main_01_data/" + line.playerVoice;
					PlayVoice(fileName);
				}
				else
				{
					PlayVoice(fileName, true);
				}
			}
			else
			{
				fileName = VOICE_PATH + story.VoiceIndex.ToString() + "_data";
				if(!Linker.Get<AdultRemoteChecker>().Status)
				{
					fileName = fileName + "_iOS";
				}
				fileName = fileName + "/" + line.playerVoice;
				PlayVoice(fileName);
			}
		}

		
		/// <summary>
		/// Bundle paths containing SEpacks are looked up in the SE bundle and all others in the
		/// voice bundle; a missing bundle or clip plays nothing. Each clip gets a new VoicePlayer
		/// instance whose AudioSource becomes audioSource, which WaitPlay watches.
		/// </summary>
		private void PlayVoice(string path, bool fromAssetBundle = false)
		{
			if(string.IsNullOrEmpty(path))
			{
				return;
			}
		
			AudioClip clip = null;
			
			if(fromAssetBundle)
			{
				if(path.IndexOf("SEpacks") != -1)
				{
					if(seBundle != null)
					{
						clip = seBundle.Load(path) as AudioClip;
					}
				}
				else
				{
					if(voiceBundle != null)
					{
						clip = voiceBundle.Load(path) as AudioClip;
					}
				}
			}
			else
			{
				clip = Resources.Load(path) as AudioClip;
			}
				
			if(clip != null)
			{
				var obj = Resources.Load ("Audio/Voice/VoicePlayer");
				var player = Instantiate (obj) as GameObject;
				audioSource = player.GetComponent<AudioSource> ();
				audioSource.clip = clip;
				audioSource.Play ();
			}
		}
		
		

		/// <summary>
		/// Destroys the whole player object, which stops its clip. It is called before every line
		/// and whenever this component is disabled.
		/// </summary>
		private void DestoryVoice()
		{
			if(audioSource)
			{
				Destroy (audioSource.gameObject);
			}
		}

		/// <summary>
		/// _Play's FadeOutWait blocks until this object is deactivated again.
		/// </summary>
		public void FadeOutCheckOut()
		{
			fadeOut_Story.gameObject.SetActive (true);
			fadeOut_Story.ResetToBeginning ();
			fadeOut_Story.Play ();
		}
		
		/// <summary>
		/// Deactivating the fade-out object here is what releases FadeOutWait.
		/// </summary>
		public void FadeInCheckOut()
		{
			fadeIn_Story.gameObject.SetActive (true);
			fadeOut_Story.gameObject.SetActive (false);
			fadeIn_Story.ResetToBeginning ();
			fadeIn_Story.Play ();
		}

		/// <summary>
		/// Deactivating the fade-in object releases FadeInWait.
		/// </summary>
		public void FadeEnd()
		{
			fadeIn_Story.gameObject.SetActive (false);
		}

		public void OnClick()
		{
			if(!ClickAuto)
			{	
				click = true;
			}
		}

		
		/// <summary>
		/// Raises the Finished event.
		/// </summary>
		public void OnFadeOutFinished()
		{
			if(Finished != null)
			{
				Finished(this, EventArgs.Empty);
			}
		}
		
		void OnDisable()
		{
			DestoryVoice();
		}
		
		/// <summary>
		/// Unload(true) also destroys assets loaded from the bundle, including clips still playing.
		/// The field is then nulled, so later calls do nothing.
		/// </summary>
		private void UnloadVoiceBundle()
		{
			if(voiceBundle != null)
			{
				voiceBundle.Unload(true);
				voiceBundle = null;
			}
		}
		
		private void UnloadSeBundle()
		{
			if(seBundle != null)
			{
				seBundle.Unload(true);
				seBundle = null;
			}
		}

		private void UnloadCharBundle()
		{
			if (charBundle != null) {
				charBundle.Unload (true);
				charBundle = null;
			}
		}
				
	}
}
