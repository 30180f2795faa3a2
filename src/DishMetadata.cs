/*
 * Dish data holding a calorie value and a matching home field, identified as "Dish " plus the
 * asset name.
 */
using UnityEngine;

public class DishMetadata : Metadata {
	public int calorie;
	public HomeField matchField;

	public string id { get { return "Dish " + name; } }
}
