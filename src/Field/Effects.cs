using UnityEngine;

/// <summary>
/// Effects are prefabs under Resources/Effects.
/// </summary>
public static class Effects {
	public static GameObject Create(string name)
	{
		return Object.Instantiate(Resources.Load("Effects/" + name)) as GameObject;
	}
}
