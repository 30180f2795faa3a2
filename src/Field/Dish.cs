using UnityEngine;

/// <summary>
/// A dish served on the table; UpGrade raises its level by one.
/// </summary>
public class Dish : MonoBehaviour {
	public int level = 1;

	public void UpGrade()
	{
		level++;
	}
}
