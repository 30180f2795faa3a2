using UnityEngine;

/// <summary>
/// One place on the dish table; dish is null while it is empty.
/// </summary>
public class DishHolder : MonoBehaviour {
	public Dish dish;
}
