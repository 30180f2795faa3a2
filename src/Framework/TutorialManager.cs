using UnityEngine;

/// <summary>
/// Runs the tutorial of the scene; Complete ends it (the debug window's "Skip Tutorial").
/// </summary>
public class TutorialManager : MonoBehaviour {
	public void Complete() {
		Models.Get<TutorialModel>().current = TutorialModel.completedStep;
	}
}
