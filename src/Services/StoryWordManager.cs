using UnityEngine;

/// <summary>
/// Types a story line into its label. With byUnits one character more is shown every waitTime
/// seconds; without, the whole line is shown at once.
/// </summary>
public class StoryWordManager : MonoBehaviour {

    [SerializeField]
    private UILabel label;

    private string _text = string.Empty;
    private int _visibleCount;
    private float _waitTime;
    private float _elapsed;

    public bool IsAllVisible {
        get { return _visibleCount >= _text.Length; }
    }

    public void SetText(string text, bool byUnits, float waitTime) {
        _text = text;
        _waitTime = waitTime;
        _elapsed = 0f;
        _visibleCount = 0;

        if (!byUnits) {
            ShowAll();
            return;
        }
        label.text = string.Empty;
    }

    public void ShowAll() {
        _visibleCount = _text.Length;
        label.text = _text;
    }

    public void ClearText() {
        _text = string.Empty;
        _visibleCount = 0;
        label.text = string.Empty;
    }

    void Update() {
        if (IsAllVisible) return;

        _elapsed += Time.deltaTime;
        while (_elapsed >= _waitTime && !IsAllVisible) {
            _elapsed -= _waitTime;
            _visibleCount++;
        }
        label.text = _text.Substring(0, _visibleCount);
    }
}
