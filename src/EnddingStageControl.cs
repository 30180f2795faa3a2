/*
 * On enable, hides the screen menu and spawns the ending enemy as a child at local origin with
 * unit scale.
 */
using UnityEngine;

public class EnddingStageControl : MonoBehaviour {


		[SerializeField] 
		private GameObject EnemyForEndding;

	void OnEnable () 
		{

			Linker.Get<ScreenMenu>().Hide();



			
		//エネミーの生成
			GameObject box = Instantiate (EnemyForEndding) as GameObject;
			box.transform.parent = this.transform;
			box.transform.localPosition = Vector3.zero;
			box.transform.localScale = Vector3.one;




		}
		

}
