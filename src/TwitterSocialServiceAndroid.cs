/*
 * Posts text, with or without an image, to Twitter through AndroidTwitterManager, one request at a
 * time. PostTextWithImage keeps the callback in onFinish and a post action in onAuthFinish. The
 * action runs at once if the user is already authenticated, or otherwise after the
 * authentication_succeeded event. Post results come back as events, and each handler clears its
 * stored delegate before invoking it so the next request can start.
 */
using System;
using UnityEngine;
using UnityUtility;

public class TwitterSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{
	private Action<bool> onFinish;
	private Action onAuthFinish;
	public TwitterSocialServiceAndroid()
	{
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("authentication_succeeded", OnAuthSuccess);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("authentication_failed", OnAuthFail);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("post_succeeded", OnPostSuccess);
		SA_Singleton<AndroidTwitterManager>.instance.addEventListener("post_failed", OnPostFailed);
		
		// The API key and secret are read from the settings asset once, when the object is built,
		// because this constructor is the only place Init is called.
		string key = SettingsObjectBase<LightGameFrameworkSettings>.Instance.twitterAPIKey;
		string secret = SettingsObjectBase<LightGameFrameworkSettings>.Instance.twitterAPISecret;
		SA_Singleton<AndroidTwitterManager>.instance.Init(key, secret);
	}
	~TwitterSocialServiceAndroid()
	{
		SA_Singleton<AndroidTwitterManager>.instance.removeEventListener("authentication_succeeded", OnAuthSuccess);
		SA_Singleton<AndroidTwitterManager>.instance.removeEventListener("authentication_failed", OnAuthFail);
		SA_Singleton<AndroidTwitterManager>.instance.removeEventListener("post_succeeded", OnPostSuccess);
		SA_Singleton<AndroidTwitterManager>.instance.removeEventListener("post_failed", OnPostFailed);
	}

	public void PostText( string text, Action<bool> callback )
	{
		PostTextWithImage( text, null, callback );
	}

	public void PostTextWithImage( string text, Texture2D image, Action<bool> callback )
	{
		// While a post is pending, a second request is only logged and dropped, and its callback
		// is never invoked.
		if( onFinish != null )
		{
			Debug.Log( "Post in progress!" );
			return;
		}
		onFinish = callback;
		// A null image, as PostText passes, selects the text-only Post overload.
		if( image == null )
			onAuthFinish = () => {
				SA_Singleton<AndroidTwitterManager>.instance.Post( text );
			};
		else
			onAuthFinish = () => {
				SA_Singleton<AndroidTwitterManager>.instance.Post( text, image );
			};
		if (!SA_Singleton<AndroidTwitterManager>.instance.IsAuthed)
			AndroidNative.AuthificateUser();
		else
			OnAuthSuccess();
	}
	
	private void OnAuthSuccess()
	{
		Action act = onAuthFinish;
		onAuthFinish = null;
		act.SafeInvoke();
	}
	private void OnAuthFail()
	{
		onAuthFinish = null;
		OnPostFailed();
	}

	private void OnPostSuccess()
	{
		Action<bool> act = onFinish;
		onFinish = null;
		act.SafeInvoke( true );
	}
	private void OnPostFailed()
	{
		Action<bool> act = onFinish;
		onFinish = null;
		act.SafeInvoke(false);
	}
}
