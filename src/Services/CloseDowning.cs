using UnityEngine;

/// <summary>
/// The close button of the download-failed dialog: gives up the download through
/// DownLoadCenter.CloseFailedDialog and closes the dialog. DownLoadCenter sets downloadCenter
/// when it opens the dialog.
/// </summary>
public class CloseDowning : MonoBehaviour {

    [HideInInspector]
    public DownLoadCenter downloadCenter;

    void Start() {
        var eventTrigger = GetComponent<UIEventTrigger>();
        EventDelegate.Add(eventTrigger.onClick, Close);
    }

    void Close() {
        downloadCenter.CloseFailedDialog();
        // The dialog is the panel this button sits in.
        Destroy(GetComponentInParent<UIPanel>().gameObject);
    }
}
