// Stand-in for NGUI's UIPlaySound (NGUI not rebuilt): plays its clip on a touch (OnClick by default),
// through an AudioSource on the main camera (where the audio listener is).
using UnityEngine;

public class UIPlaySound : MonoBehaviour {
    public enum Trigger { OnClick, OnPress, OnRelease }

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;

    void OnClick() {
        if (trigger == Trigger.OnClick) Play();
    }

    void OnPress(bool isPressed) {
        if ((trigger == Trigger.OnPress && isPressed) || (trigger == Trigger.OnRelease && !isPressed)) Play();
    }

    public void Play() {
        if (!enabled || audioClip == null) return;
        Camera cam = Camera.main;
        if (cam == null) return;
        AudioSource source = cam.GetComponent<AudioSource>();
        if (source == null) source = cam.gameObject.AddComponent<AudioSource>();
        source.PlayOneShot(audioClip, volume);
    }
}
