/*
 * On click, puts a new copy of the dialog prefab under the object tagged "AppDialog" at unit scale
 * and local origin.
 */
using UnityEngine;

public class SerialCodeControl : MonoBehaviour {

	[SerializeField]
	private UnityEngine.GameObject Dialog;

	void OnClick()
	{
		UnityEngine.GameObject CD = Instantiate(Dialog) as  UnityEngine.GameObject;
		CD.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
		CD.transform.localScale = Vector3.one ;
		CD.transform.localPosition = Vector3.zero;
	}

}
