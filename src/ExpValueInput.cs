/*
 * Passes a defeated enemy's Exp to the TopBar's ExpControlCenter and starts its bar update. It
 * then destroys this component so the same enemy cannot send exp twice. SetMetaData returns
 * metadata only for Enemy-type characters outside three excluded names. CheckUnlockCount records
 * newly reached side-story thresholds for HomeDialogControl.
 */
using UnityEngine;

public class ExpValueInput : MonoBehaviour 
{
	
	public GameObject obj;
	public CharacterAnimator enemy;
	void Start ()
	{
		obj = GameObject.FindGameObjectWithTag("TopBar");
	    SetMetaData ();
	}
	
	public void addExpValue()
	{
		Enemy _enemy = GetComponentInParent<Enemy>();
		ExpControlCenter _exp = obj.GetComponent<ExpControlCenter>();
		_exp.exp = _enemy.metadata.Exp;
		_exp.expBarAnimation();
		Destroy(this);
	}


	public EnemyMetadata SetMetaData()
	{
			// Also null when the metadata is not an EnemyMetadata.
			if (enemy.characterMetadata.type == "Enemy" && enemy.characterMetadata.name != "Potechi" && enemy.characterMetadata.name != "Sport" && enemy.characterMetadata.name != "Overdress") {
				return enemy.characterMetadata as EnemyMetadata;
			}
			else {
				return null;
			}
	}

	public void CheckUnlockCount(EnemyMetadata _meta)
	{
		EnemyMetadata _enemy = _meta;
		if (_enemy == null || _enemy.GrilType == 2) {
		    return;
		}
		GameObject _dialogObj = GameObject.FindGameObjectWithTag ("HomeTop");

		// Threshold i pairs with StoryName[i]. Example: 5 defeats with conditions {3,10}. If
		// StoryName[0] is unseen, it is recorded and the loop stops. If it was already seen, the
		// unmet 10 clears the dialog's names.
		for (int i = 0; i < _enemy.Unlockcondition.Length; i++) {
		    int _count = Linker.Get<Enemies>().GetDefeatCount(_enemy);
			if (Linker.Get<Enemies>().GetDefeatCount(_enemy) >= _enemy.Unlockcondition[i]) {
				// An empty pref means the story was never unlocked; storing its own name marks it.
				if (PlayerPrefs.GetString (_enemy.StoryName[i]) == string.Empty) {
					PlayerPrefs.SetString (_enemy.StoryName[i], _enemy.StoryName[i]);
					_dialogObj.GetComponent<HomeDialogControl> ().SideStoryName = _enemy.StoryName [i];
					_dialogObj.GetComponent<HomeDialogControl> ().CharacterName = _enemy.GirlMoji ();
					break;
				}
			} else {
				Debug.LogWarning ("false___ " + Linker.Get<HomeDialogControl>().SideStoryName);
				_dialogObj.GetComponent<HomeDialogControl> ().SideStoryName = null;
				_dialogObj.GetComponent<HomeDialogControl> ().CharacterName = null;
			}
		}
	}

}
