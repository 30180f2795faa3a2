/*
 * Wires a click on this object to DownLoadCenter.Run, so downloadCenter must be assigned before
 * Start.
 */
using UnityEngine;

public class RetrySetUp : MonoBehaviour {

    [HideInInspector]
    public DownLoadCenter downloadCenter;

	void Start ()
    {
        var eventTrigger = GetComponent<UIEventTrigger>();
        EventDelegate.Add(eventTrigger.onClick, downloadCenter.Run);
	}
}
