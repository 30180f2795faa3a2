/*
 * Field item data that holds only a category string and a sprite name.
 */
using UnityEngine;

public class FieldItemMetadata : Metadata {
	public string category;
	public string spriteName;
}
