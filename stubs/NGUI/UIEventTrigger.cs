// Stand-in for NGUI's UIEventTrigger (NGUI not rebuilt): runs its onClick delegates when NGUI's
// camera sends the object the OnClick message (a tap). A disabled collider takes no taps.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour {
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick() {
        Collider c = GetComponent<Collider>();
        if (c != null && !c.enabled) return;
        EventDelegate.Execute(onClick);
    }
}
