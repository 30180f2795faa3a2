// Stand-in for NGUI's UISlider (NGUI not rebuilt): a progress bar the user can drag; value 0..1.
public class UISlider : UIProgressBar {
}
