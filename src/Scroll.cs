/*
 * Pages the target horizontally in MoveSpace steps. With 4 children and 325, the limit is -1300,
 * so moveRight stops at 0, -325, -650 and -975. moveLeft adds a step unless x is exactly 0. Both
 * methods also zero y and z.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {

	[SerializeField]
	private GameObject target;
	
	public float MoveLimitMax;
	public float MoveLimitMin;
	public float MoveSpace = 325f;

	void Start () {
		var prefabCount = target.transform.childCount;
		MoveLimitMax = - prefabCount * MoveSpace;
	}
	
	
	public void moveRight () {
		var moveTarget = target.transform.localPosition.x - MoveSpace;
		if (moveTarget > MoveLimitMax ) {
			target.transform.localPosition = new Vector3(moveTarget,0f,0f);
		}
		else {
			Debug.LogError("到头了_right");
		}
	}
	public void moveLeft () {
		if (target.transform.localPosition.x == 0f) {
			Debug.LogError("到头了_left");
		}
		else {
			var moveTarget = target.transform.localPosition.x + MoveSpace;
			target.transform.localPosition = new Vector3(moveTarget,0f,0f);
		}
	}
}
