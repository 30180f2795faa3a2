/*
 * Activates the assigned object whenever this component becomes enabled.
 */
using UnityEngine;

public class DownLoadStartForStory : MonoBehaviour {

    public GameObject down;

    void OnEnable()
    {
        down.SetActive(true);
    }
}
