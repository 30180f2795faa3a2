/*
 * Redeems one of three fixed codes. The PlayerPrefs keys SerialCodeA, SerialCodeB and SerialCodeC
 * are set to "true" once each code is used. A matching code already marked shows the
 * already-entered dialog. A fresh matching code shows the success dialog, marks the code, grants
 * enemyBooster items and destroys this input object. Any other text shows the failure dialog and
 * destroys this object too. Each dialog is parented under the object tagged "AppDialog" with unit
 * scale and zero position.
 */
using UnityEngine;

public class SerialCodeInput : MonoBehaviour {


	private const string SerialCodeA = "YOUR_SERIAL_CODE_A";
	private const string SerialCodeB = "YOUR_SERIAL_CODE_B";
	private const string SerialCodeC = "YOUR_SERIAL_CODE_C";
	
	
	[SerializeField]
	private UIInput input;
	
	[SerializeField]
	private UnityEngine.GameObject yesDialog;
	
	[SerializeField]
	private UnityEngine.GameObject noDialog;

	[SerializeField]
	private UnityEngine.GameObject inputedDialog;



	public void SerialCodeCheck()
	{
		// Checked first so a used code only shows the notice. This branch does not destroy
		// gameObject, so the input stays open.
		if( (PlayerPrefs.GetString ("SerialCodeA") == "true" && input.value == SerialCodeA ) 
			|| (PlayerPrefs.GetString ("SerialCodeB") == "true" && input.value == SerialCodeB )
			|| (PlayerPrefs.GetString ("SerialCodeC") == "true" && input.value == SerialCodeC ) ) 
		{
			UnityEngine.GameObject OneTimeD = Instantiate(inputedDialog) as  UnityEngine.GameObject;
			OneTimeD.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
			OneTimeD.transform.localScale = Vector3.one ;
			OneTimeD.transform.localPosition = Vector3.zero;
			
		}
		
		else if (input.value == SerialCodeA && (PlayerPrefs.GetString ("SerialCodeA") != "true" )  ) 
		{
			UnityEngine.GameObject YD = Instantiate(yesDialog) as  UnityEngine.GameObject;
			YD.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
			YD.transform.localScale = Vector3.one ;
			YD.transform.localPosition = Vector3.zero;
			
			// Setting the flag before the grant means any later entry of this code lands in the
			// first branch.
			PlayerPrefs.SetString ("SerialCodeA","true");
			
			
			
			Linker.Get<Inventory>().enemyBooster.Acuire(3);
			//敵ブースト軽減化10　を3つ 大人買い
			
			Destroy (gameObject);
		}
		
		else if (input.value == SerialCodeB && (PlayerPrefs.GetString ("SerialCodeB") != "true" )   )
		{
			UnityEngine.GameObject YD = Instantiate(yesDialog) as  UnityEngine.GameObject;
			YD.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
			YD.transform.localScale = Vector3.one ;
			YD.transform.localPosition = Vector3.zero;
			//敵ブースト回避UP４をひとつ
			Linker.Get<Inventory>().enemyBooster.Acuire(1);
			
			
			PlayerPrefs.SetString ("SerialCodeB","true");
			
			Destroy (gameObject);
		}
		
		else if (input.value == SerialCodeC && (PlayerPrefs.GetString ("SerialCodeC") != "true" )    )
		{
			UnityEngine.GameObject YD = Instantiate(yesDialog) as  UnityEngine.GameObject;
			YD.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
			YD.transform.localScale = Vector3.one ;
			YD.transform.localPosition = Vector3.zero;
			//敵ブースト回避UP４をひとつ
			Linker.Get<Inventory>().enemyBooster.Acuire(1);
			
			
			PlayerPrefs.SetString ("SerialCodeC","true");
			
			Destroy (gameObject);
		}
		
		else
		{
			
			// Reached by empty text, unknown text or mismatched case. The comparison is an exact
			// string match.
			UnityEngine.GameObject ND = Instantiate(noDialog) as  UnityEngine.GameObject;
			ND.transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AppDialog").transform;
			ND.transform.localScale = Vector3.one ;
			ND.transform.localPosition = Vector3.zero;
			
			Destroy (gameObject);
		}
		
	}
}
