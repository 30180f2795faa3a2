using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using MiniJSON;

public class DownLoadCenter : MonoBehaviour
{
    [SerializeField] private string serverURL = "http://203.0.113.10/app";
    private string VersionsJsonURL
    {
        get 
        { 
            var builder = new System.Text.StringBuilder();
            builder.Append(serverURL);
            builder.Append("/VoiceData/Main/Versions.json");
            return builder.ToString();
        }
    }
    private string VoiceFolderURL
    {
        get
        {
            var builder = new System.Text.StringBuilder();
            builder.Append(serverURL);
            builder.Append("/VoiceData/Main/Android/");
            return builder.ToString();
        }
    }

    [SerializeField]
    private GameObject FiledDialog;
    [SerializeField]
    private GameObject DowningDialog;
    
    private bool finished;
    public bool isBgmDownLoadObj = false;
    public bool isStoryMenuAtlasDownLoadObj = false;
    public GameObject story_obj;
    
    private GameObject dialog;
    private GameObject downingDialog;
    public Story.Story story;

    private static bool triedVersionsJsonFileDownload        = false;
    private static List<string> versionDirectories           = null;
    private static Dictionary<string, string> fileVersions = null;
    private static int query = 2147483647;

    public bool Finished
    {
        
        get{return finished;}
        set
        {
            finished = value;
            StopAllCoroutines();
            if (value) {
                CloseDowningDialog();
                HideIndicator();
					Linker.Get<ScreenMenu>().Show ();
            }
            else {
                ShowIndicator();
                OpenDowningDialog();
            }
        }
    }

    public bool IsSucceeded { get; private set;}
    
    void Start()
    {
        Debug.Log("Download from Start method " + GetInstanceID());
        Run();
    }
    
    public void Run()
    {
        Finished = false;
        IsSucceeded = true;
        TimeOut();
        if (isBgmDownLoadObj) {
            BgmDownloadProc();
        } else if (isStoryMenuAtlasDownLoadObj) {
            StoryMenuAtlasDownloadProc();
        } else {
            AllDownloadProc();
        }
    }

    private Coroutine TimeOut()
    {
        return StartCoroutine(TimeOutCoroutine());
    }

    private IEnumerator TimeOutCoroutine()
    {
        yield return new WaitForSeconds(60.0f);

        DownLoadFaild();
    }

    private void DownLoadFaild()
    {

        IsSucceeded = false;

        OpenFaildDialog();
    }

    private Coroutine BgmDownloadProc()
    {
        return StartCoroutine(BgmDownloadProcCoroutine());
    }

    private IEnumerator BgmDownloadProcCoroutine()
    {

         yield return DownLoadBGM();

        if (IsSucceeded) {
            Finished = true;
			Linker.Get<AppDialogs>().root.Clear();
        }
    }

    private Coroutine StoryMenuAtlasDownloadProc()
    {
        return StartCoroutine(StoryMenuAtlasDownloadProcCoroutine());
    }

    private IEnumerator StoryMenuAtlasDownloadProcCoroutine()
    {
        yield return DownLoadStoryMenuAtlas();

        if (IsSucceeded) {
            Finished = true;
        }
    }

    private Coroutine AllDownloadProc()
    {
        Debug.Log("DownLoadSetUp");
        return StartCoroutine(AllDownloadProcCoroutine());
    }

    private IEnumerator AllDownloadProcCoroutine()
    {
        yield return AllDownload();

        if (IsSucceeded) {
            Finished = true;
        }
    }

    private Coroutine AllDownload()
    {
        return StartCoroutine(AllDownloadCoroutine());
    }

    private IEnumerator AllDownloadCoroutine()
    {
        yield return DownLoadBGM();
        yield return DownLoadSE();
        yield return DownLoadChar();
        yield return DownLoadStory();
    }

    void OnDisable()
    {
        Debug.Log("OnDisable " + GetInstanceID());
    }

    private void OpenFaildDialog()
    {
        if(dialog) return;
        dialog = Instantiate(FiledDialog) as GameObject;
        dialog.transform.parent = GameObject.FindGameObjectWithTag("AppDialog").transform;
        dialog.transform.localScale = Vector3.one;
        dialog.transform.localPosition = Vector3.zero;

        dialog.GetComponent<UIPanel>().depth = 1000;

        dialog.GetComponentInChildren<RetrySetUp>().downloadCenter = this;
        dialog.GetComponentInChildren<CloseDowning>().downloadCenter = this;
    }
    
    public void CloseFailedDialog()
    {
        Finished = true;
    }

    private void OpenDowningDialog()
    {
        if (downingDialog) return;
        downingDialog = Instantiate(DowningDialog) as GameObject;
        downingDialog.transform.parent = GameObject.FindGameObjectWithTag("AppDialog").transform;
        downingDialog.transform.localScale = Vector3.one;
        downingDialog.transform.localPosition = Vector3.zero;
        
        downingDialog.GetComponent<UIPanel>().depth = 10;
			Linker.Get<ScreenMenu>().Hide ();
    }

    private void CloseDowningDialog()
    {
        Destroy(downingDialog);
    }
    
    private Coroutine DownLoadSE()
    {
        return StartCoroutine(DownLoadSECoroutine());
    }
    
    private IEnumerator DownLoadSECoroutine()
    {
        yield return DownLoad("SE", (result) => {
            
        });
    }
    
    private Coroutine DownLoadBGM()
    {
        Debug.Log("DownloadBGM " + GetInstanceID());
        return StartCoroutine(DownLoadBGMCoroutine());
    }
    
    private IEnumerator DownLoadBGMCoroutine()
    {
        yield return DownLoad("BGM", (result) => {
            
        });
    }

    private Coroutine DownLoadStoryMenuAtlas()
    {
        Debug.Log("DownloadStoryMenuAtlas" + GetInstanceID());
        return StartCoroutine(DownLoadStoryMenuAtlasCoroutine());
    }
    
    private IEnumerator DownLoadStoryMenuAtlasCoroutine()
    {
        yield return DownLoad("StoryMenuAtlasCH", (result) => {
            
        });
    }
    
    private Coroutine DownLoadChar()
    {
        return StartCoroutine(DownLoadCharCoroutine());
    }
    
    private IEnumerator DownLoadCharCoroutine()
    {
        yield return DownLoad("Char", (result) => {
            
        });
    }
    
    private Coroutine DownLoadStory()
    {
        return StartCoroutine(DownLoadStoryCoroutine());
    }

    private IEnumerator DownLoadStoryCoroutine()
    {
        if (story == null) {
            Debug.Log("Story is null");
            yield break;
        }
        string loadFileName = string.Empty;
        string saveFileName = string.Empty;
        if (story._Name.StartsWith("Story")){
            string numberString = story._Name.Substring(5);
            int number = int.Parse(numberString);
            if(number >= 9){
				loadFileName = "main_ed";
				saveFileName = "Story9";
            } else {
				loadFileName = "main_" + numberString; 
                saveFileName = story._Name;
            }
			if (number == 8) {
				if (!Linker.Get <AdultRemoteChecker>().Status) {
					loadFileName += "_iOS";
					saveFileName += "_iOS";
				}
			}
        } else {
            saveFileName = loadFileName = story._Name;
        }


        yield return DownLoad(loadFileName,
            saveFileName, 
            (result) => {

        });
    }
    
    private void LoadFileVersions()
    {
        if (fileVersions != null) return;
        
        fileVersions = new Dictionary<string, string>();
        
        var filePath = Application.persistentDataPath + "/fileVersions.json";
        if (File.Exists(filePath)) {
            var toLoad = File.ReadAllText(filePath);
            var dict = (Dictionary<string, object>)Json.Deserialize(toLoad);
            foreach(KeyValuePair<string, object> kvp in dict){
                fileVersions.Add(kvp.Key, (string)kvp.Value);
            }
        }
    }
    
    private void SaveFileVersions()
    {
        if (fileVersions == null) return;
        
        var serialized = Json.Serialize(fileVersions);
        
        var filePath = Application.persistentDataPath + "/fileVersions.json";
        File.WriteAllText(filePath, serialized);
    }

    private bool IsMatchFileVersion(string fileName, string version)
    {
        if (fileVersions.ContainsKey(fileName)) {
            return fileVersions[fileName] == version;
        }
        return false;
    }

    private bool IsAnyDownloaded(string fileName)
    {
        if (fileVersions.ContainsKey(fileName)) {
            return true;
        }
        return false;
    }
    
    private Coroutine DownLoad(string loadFileName, Action<bool> result)
    {
        return StartCoroutine(DownLoadCoroutine(loadFileName, loadFileName, result));
    }

    private Coroutine DownLoad(string loadFileName, string saveFileName, Action<bool> result)
    {
        return StartCoroutine(DownLoadCoroutine(loadFileName, saveFileName, result));
    }

    private IEnumerator DownLoadCoroutine(string loadFileName, string saveFileName, Action<bool> result)
    {
        LoadFileVersions();
        
        var found = false;
        yield return DownloadLatestVersion(loadFileName, saveFileName, foundLatest => {
            found = foundLatest;
            if (found) result(true);
        } );
        
        if (found) yield break;
        
        if (IsAnyDownloaded(loadFileName)) {
            Debug.Log("Already latest downloaded " + loadFileName + "(" + fileVersions[loadFileName] + ")");
            result(true);
            yield break;
        }
        
        yield return RunWWW(VoiceFolderURL + loadFileName + ".unity3d", (wwwResult, www) => {
            if (wwwResult) {
                var filePath = Application.persistentDataPath + "/" + saveFileName +".unity.3d";
                if (File.Exists(filePath)) {
                    Debug.Log("Delete File " + filePath);
                    File.Delete(filePath);
                }
                
                File.WriteAllBytes(filePath, www.bytes);
                
                fileVersions[loadFileName] = "1.0";
                
                SaveFileVersions();
                
                result(true);
                
            } else {
                HideIndicator();
                DownLoadFaild();
                result(false);
            }
        });
    }
    
    private Coroutine DownloadLatestVersion(string loadFileName, string saveFileName, Action<bool> result)
    {
        return StartCoroutine(DownloadLatestVersionCoroutine(loadFileName, saveFileName, result));
    }
    
    private IEnumerator DownloadLatestVersionCoroutine(string loadFileName, string saveFileName, Action<bool> result)
    {
        if (triedVersionsJsonFileDownload == false)
            yield return DownloadVersionsFile();
        
        if (versionDirectories == null) yield break;
        
        var downloadStarted = false;
        foreach(var latestVersion in versionDirectories)
        {
            if (IsMatchFileVersion(loadFileName, latestVersion)) {
                Debug.Log("Already latest "+ loadFileName + "(" + latestVersion + ")");
                result(true);
                yield break;
            }
            
            yield return RunWWW(VoiceFolderURL + loadFileName + ".unity3d", (wwwResult, www) => {
                if (wwwResult) {
                    var filePath = Application.persistentDataPath + "/" + saveFileName + ".unity.3d";
                    if (File.Exists(filePath)) {
                        Debug.Log("Delete File " + filePath);
                        File.Delete(filePath);
                    }
                    
                    File.WriteAllBytes(filePath, www.bytes);
                    
                    fileVersions[loadFileName] = latestVersion;
                    
                    SaveFileVersions();
                    
                    result(true);
                    
                    downloadStarted = true;
                    
                } else {
                    HideIndicator();
                    DownLoadFaild();
                    result(false);
                    
                    downloadStarted = true;
                }
            });
            if (downloadStarted) yield break;
        }
    }

    private Coroutine DownloadVersionsFile()
    {
        return StartCoroutine(DownloadVersionsFileCoroutine());
    }
    
    private IEnumerator DownloadVersionsFileCoroutine()
    {
        if (triedVersionsJsonFileDownload == true) yield break;
        
        yield return RunWWW(VersionsJsonURL, (result, www) => {
            if (result) {
                versionDirectories = new List<string>();
                
                var dict = (Dictionary<string, object>)Json.Deserialize(www.text);
                var versions = (List<object>)dict["Versions"];
                
                foreach(var version in versions) {
                    var verDict = (Dictionary<string, object>)version;
                    versionDirectories.Add((string)verDict["Version"]);
                }
                
                foreach(var version in versionDirectories) {
                    Debug.Log("Versions " + version);
                }
                
                triedVersionsJsonFileDownload = true;
            }
        });
    }
    
    private Coroutine RunWWW(string url, Action<bool, WWW> result)
    {
        return StartCoroutine(RunWWWCoroutine(url, result));
    }
    
    private IEnumerator RunWWWCoroutine(string url, Action<bool, WWW> result)
    {
        url += string.Format("?query={0}", query--);
        
        WWW www = new WWW(url);
        
        yield return www;
        
        if (string.IsNullOrEmpty(www.error)) {
            Debug.Log("RunWWW Success " + GetInstanceID() + " " + url);
            result(true, www);
        } else {
            Debug.Log("RunWWW Failed " + GetInstanceID() + " " + url + " " + www.error);
            result(false, www);
        }
        www.Dispose();
    }
    
    private void ShowIndicator()
    {
        StartCoroutine("ShowIndicatorCoroutine");
    }
    
    private IEnumerator ShowIndicatorCoroutine()
    {
        #if UNITY_ANDROID
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
        #elif UNITY_IPHONE
        Handheld.SetActivityIndicatorStyle(iOSActivityIndicatorStyle.Gray);
        #endif
        
        Handheld.StartActivityIndicator();

        yield return null;
    }
    
    private void HideIndicator()
    {
        Handheld.StopActivityIndicator();
    }
}
