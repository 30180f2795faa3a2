using UnityEngine;

/// <summary>
/// Sound effects: each is a sound object prefab in Resources/Audio, played by instantiating it.
/// </summary>
public static class Audios {

    public static void Play(string name) {
        Object.Instantiate(Resources.Load("Audio/" + name));
    }
}
