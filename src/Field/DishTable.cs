using UnityEngine;

/// <summary>
/// The field's table and the places on it that may hold a dish.
/// </summary>
public class DishTable : MonoBehaviour {
	public DishHolder[] dishHolders;
}
