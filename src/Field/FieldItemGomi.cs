using UnityEngine;

/// <summary>
/// A piece of litter thrown onto the field; once it lies on the ground it can be touched.
/// </summary>
public class FieldItemGomi : MonoBehaviour {
	public void StateGround()
	{
		collider.enabled = true;
	}
}
