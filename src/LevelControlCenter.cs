/*
 * Shows a level as two digit sprites named by prefix plus digit. The Front and Back sprites are
 * found by tag when unassigned.
 */
using UnityEngine;

public class LevelControlCenter : MonoBehaviour {
	private const string spriteName = "label_lv_";
	
	[SerializeField]
	private UISprite front;
	[SerializeField]
	private UISprite back;
	
	public void levelNumberSet (int level) {
		if (front == null) {
			front = GameObject.FindGameObjectWithTag ("Front").GetComponent<UISprite> ();
		}
		if (back == null) {
			back = GameObject.FindGameObjectWithTag ("Back").GetComponent<UISprite> ();
		}
		
		// Levels above 99 leave the previous sprites in place.
		if(level > 99) {
			return;
		}
		
		// 7 gives label_lv_0 and label_lv_7; 42 gives label_lv_4 and label_lv_2.
		if (level < 10) {
			front.spriteName = "label_lv_0";
			back.spriteName = spriteName + level.ToString ();
		} else {
			string _level = level.ToString ();
			string fst = _level.Substring (0, 1);
			string snd = _level.Substring (_level.Length - 1);
			front.spriteName = spriteName + fst;
			back.spriteName = spriteName + snd;
		}
		
	}
}
