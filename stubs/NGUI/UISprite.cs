// Stand-in for NGUI's UISprite (NGUI not rebuilt): a widget showing one sprite of an atlas by name.
using UnityEngine;

public class UISprite : UIWidget {
    public UIAtlas atlas;
    public string spriteName;

    /// <summary>Takes the size of its sprite in the atlas (kept when the atlas has no such sprite).</summary>
    public override void MakePixelPerfect() {
        UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
        if (sprite != null && sprite.width > 0 && sprite.height > 0) {
            width = sprite.width;
            height = sprite.height;
        }
        base.MakePixelPerfect();
    }
}
