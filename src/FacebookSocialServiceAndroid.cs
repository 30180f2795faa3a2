/*
 * Posts text, or text with an image, to Facebook through the SPFacebook plugin, one request at a
 * time. Each public post method passes its work to DoActionWithFB, which keeps the caller's
 * callback in onFinish and the post action in onAuthFinish. It then either runs the action at once
 * or starts a login. Plugin events and the FB.API result lead back to the handlers, which clear
 * their stored delegate before invoking it so the next request can begin.
 */
using System;
using UnityEngine;
using UnityUtility;

public class FacebookSocialServiceAndroid : ISocialService, ISocialServiceWithImageSupport
{
	private Action onAuthFinish;
	private Action<bool> onFinish;
	public FacebookSocialServiceAndroid()
	{
		SA_Singleton<SPFacebook>.instance.addEventListener("authentication_succeeded", OnAuthSuccess);
		SA_Singleton<SPFacebook>.instance.addEventListener("authentication_failed", OnAuthFailed);
		SA_Singleton<SPFacebook>.instance.addEventListener("post_succeeded", OnPostSuccess);
		SA_Singleton<SPFacebook>.instance.addEventListener("post_failed", OnPostFailed);
		SA_Singleton<SPFacebook>.instance.Init();
	}
	~FacebookSocialServiceAndroid()
	{
		SA_Singleton<SPFacebook>.instance.removeEventListener("authentication_succeeded", OnAuthSuccess);
		SA_Singleton<SPFacebook>.instance.removeEventListener("authentication_failed", OnAuthFailed);
		SA_Singleton<SPFacebook>.instance.removeEventListener("post_succeeded", OnPostSuccess);
		SA_Singleton<SPFacebook>.instance.removeEventListener("post_failed", OnPostFailed);
	}

	public void PostText( string text, Action<bool> callback )
	{
		DoActionWithFB( callback, () => {
			WWWForm wwwForm = new WWWForm();
			wwwForm.AddField( "message", text );
			FB.API( "me/feed", Facebook.HttpMethod.POST, PostCallback, wwwForm );
		} );
	}
	/// <summary>
	/// A null Error counts as success, and any error reports false to the waiting callback.
	/// </summary>
	private void PostCallback( FBResult result )
	{
		if( result.Error == null )
			OnPostSuccess();
		else
			OnPostFailed();
	}

	public void PostTextWithImage( string text, Texture2D image, Action<bool> callback )
	{
		DoActionWithFB( callback, () => {
			SA_Singleton<SPFacebook>.instance.PostImage( text, image );
		} );
	}

	private void DoActionWithFB( Action<bool> callback, Action action )
	{
		// A non-null onFinish means a request is still in flight, so the new caller gets false at
		// once and the pending request is left as it is.
		if( onFinish != null )
		{
			Debug.Log( "Post in progress!" );
			callback.SafeInvoke(false);
			return;
		}
		onFinish = callback;
		onAuthFinish = action;
		if (SA_Singleton<SPFacebook>.instance.IsLoggedIn)
			OnAuthSuccess();
		else
			SA_Singleton<SPFacebook>.instance.Login("email,publish_actions");
	}
	
	private void OnAuthSuccess()
	{
		Action act = onAuthFinish;
		onAuthFinish = null;
		act.SafeInvoke();
	}
	private void OnAuthFailed()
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
