// Stand-in for NGUI's UITexture (NGUI not rebuilt): a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIWidget {
    public Texture mainTexture;

    /// <summary>Takes the texture's own size.</summary>
    public override void MakePixelPerfect() {
        if (mainTexture != null) {
            width = mainTexture.width;
            height = mainTexture.height;
        }
        base.MakePixelPerfect();
    }
}
