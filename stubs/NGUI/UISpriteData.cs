// Stand-in for NGUI's UISpriteData (NGUI not rebuilt): one sprite of an atlas, its name and size.
[System.Serializable]
public class UISpriteData {
    public string name = "Sprite";
    public int width = 0;
    public int height = 0;
}
