// Stand-in for NGUI's UISpriteAnimation (NGUI not rebuilt): while enabled, shows on the object's
// sprite, one after the other at framesPerSecond, the sprites of its atlas whose names start with
// namePrefix (in name order), in a loop.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteAnimation : MonoBehaviour {
    public int framesPerSecond = 30;
    public string namePrefix = "";

    UISprite mSprite;
    List<string> mFrames = new List<string>();
    float mDelta = 0f;
    int mIndex = 0;

    void Start() {
        mSprite = GetComponent<UISprite>();
        mFrames.Clear();
        if (mSprite != null && mSprite.atlas != null) {
            foreach (UISpriteData sprite in mSprite.atlas.spriteList) {
                if (sprite.name.StartsWith(namePrefix)) mFrames.Add(sprite.name);
            }
            mFrames.Sort(System.StringComparer.Ordinal);
        }
    }

    void Update() {
        if (mSprite == null || mFrames.Count < 2 || framesPerSecond <= 0) return;
        mDelta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (rate < mDelta) {
            mDelta -= rate;
            if (++mIndex >= mFrames.Count) mIndex = 0;
            mSprite.spriteName = mFrames[mIndex];
        }
    }
}
