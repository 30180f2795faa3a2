using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The tutorial step reached. The tutorial's own steps are not part of this game, so a new game
/// starts past them.
/// </summary>
public class TutorialModel : IModel {
	/// <summary>
	/// The step after the last one; from here on the game is out of the tutorial.
	/// </summary>
	public const int completedStep = 100;

	public int current;

	public bool IsInTutorial {
		get { return current < completedStep; }
	}

	public string GetSaveKey() {
		return "TutorialModel";
	}

	public void OnInitialize() {
		current = completedStep;
	}

	public object OnSave() {
		return new Dictionary<string, object> {
			{ "current", (long)current },
		};
	}

	public void OnLoad(object source) {
		var dictionary = source as IDictionary;
		current = Convert.ToInt32(dictionary["current"]);
	}
}
