using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextureAssetBundleLoad : MonoBehaviour {

	public AssetBundle textureBundle;
	
	static bool LoadOnce = true;

	// Awake関数で Assetbundleをダウンロード
	void Awake ()
	{
		StartCoroutine(LoadTexBundle());
	}
	
	IEnumerator LoadTexBundle()
	{
		if(LoadOnce)
		{
			LoadOnce = false;
#if UNITY_ANDROID
			string _path = @"jar:file://" + Application.dataPath + "!/assets/TextureAndroid.unity3d";
#elif UNITY_EDITOR || UNITY_STANDALONE_WIN
			string _path = @"file://" + Application.dataPath + "/StreamingAssets/android/TextureAndroid.unity3d";
#else
			string _path = "file://" + Application.streamingAssetsPath + "/android/TextureAndroid.unity3d";
#endif
			
			WWW www = new WWW(_path);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				LoadOnce = true;
				www.Dispose();
				yield break;
			}
			
			textureBundle = www.assetBundle;
			www.Dispose();
		}
	}
	
	
}
