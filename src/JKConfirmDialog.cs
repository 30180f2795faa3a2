/*
 * Handles the cologne button. With no enemyBooster in the inventory, it compares the store
 * product's price with Ppvolude on a main-camera component. It then shows either a message dialog
 * or a purchase dialog that buys on yes. With boosters, it instantiates the confirm dialog prefab
 * under the AppDialog object.
 */
using UnityEngine;


public class JKConfirmDialog : MonoBehaviour
{
	[SerializeField]
	private GameObject ConfirmDialog;

	private PurchaseProducts _purchaseProducts;
	private YoumiU3dDemo youmiU3dDemo;

	private static bool CologneDialog = false;
	void Awake()
	{
		_purchaseProducts = Linker.Get <PurchaseProducts> ();
		// Camera.main must carry this component before CreateCologneDialog is called.
		youmiU3dDemo = Camera.main.GetComponent<YoumiU3dDemo> ();
	}

	public void CreateCologneDialog()
	{
		if (Linker.Get<Inventory> ().enemyBooster.count == 0) {

			IStoreProduct product = _purchaseProducts.store.GetProduct ("香水 x1");
			string cost = product.price;
			int price = 0;
			// int.Parse throws if the price text is not a plain integer.
			price = int.Parse (cost);

			// E.g. Ppvolude 80 against a price of 100 shows the message dialog.
			if (youmiU3dDemo.Ppvolude < price) {
				ShowCantPurchasableDetailDialog (product);
			} else {
				CreateBuyCologneDialog ();
			}

			return;

		}


		// The prefab is loaded once and cached in the serialized field.
		if (this.ConfirmDialog == null) {
			this.ConfirmDialog = Resources.Load("Dialogs/CologneConfirm Dialog") as GameObject;
		}
		
		GameObject _sideConfirmClone =  Instantiate(ConfirmDialog) as GameObject;
		_sideConfirmClone.GetComponent<UIPanel>().depth = 0x2712;
		_sideConfirmClone.transform.parent = GameObject.FindGameObjectWithTag("AppDialog").transform;
		_sideConfirmClone.transform.localPosition = Vector3.zero;
		_sideConfirmClone.transform.localScale = Vector3.one;


		ConfirmDialog _confirm = _sideConfirmClone.GetComponent<ConfirmDialog>();
		
	}

	void CreateBuyCologneDialog()
	{

		IStoreProduct product = _purchaseProducts.store.GetProduct ("香水 x1");
		var dialog = Linker.Get<AppDialogs>().root.Show<PurchaseItemDialog>("Purchase Item Dialog", false);
		dialog.title = product.title;
		dialog.body = product.description;
		dialog.price = product.price;
		dialog.yes = Localization.Get("STATUS_WINDOW_ITEM_INFORMATION_YES");
		dialog.no = Localization.Get("STATUS_WINDOW_ITEM_INFORMATION_NO");
		
		// Both answers close the dialog; only yes buys.
		dialog.onSelect += (yes) => {
			if (yes) {
				product.Buy();
				dialog.Close();
			}
			else {
				dialog.Close();
			}
		};
	}

	private void ShowCantPurchasableDetailDialog(IStoreProduct product)
	{
		var dialog = Linker.Get<AppDialogs>().root.Show<MessageDialog>("Message Dialog", false);
		dialog.title = product.title;
		dialog.body = product.description;
		dialog.button = Localization.Get("Close");
	}

}
