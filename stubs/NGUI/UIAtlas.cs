// Stand-in for NGUI's UIAtlas (NGUI not rebuilt): a sprite atlas. The art is not rebuilt; the atlas
// holds its sprites' names and pixel sizes.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour {
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, null if the atlas has none.</summary>
    public UISpriteData GetSprite(string name) {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sprite in spriteList) {
            if (sprite != null && sprite.name == name) return sprite;
        }
        return null;
    }
}
