/*
 * Selects the editor store at startup and applies a purchased product id to the inventory, then
 * raises onApplied. Start must run before store is read, and Apply depends on Awake having fetched
 * the Inventory.
 */
using UnityEngine;
using System.Linq;
using System;

public class PurchaseProducts : MonoBehaviour
{
	public StateManager stores;
	[Header("Runtime")]
	public IStore store;

	public event EventHandler<EventArgs> onApplied = (a, b) => { };

	private Inventory _inventory;

	void Awake()
	{
		_inventory = Linker.Get<Inventory>();
	}

	void Start()
	{
		// EditorStore で動作確認
		var @object = stores.ChangeState("Editor", null);
		@object.GetComponent<EditorStore>().productIds = Constants.Purchase.productIds.ToArray();

		store = stores.current.GetComponent(typeof(IStore)) as IStore;
	}

	public void Apply(string productId)
	{
		var enemyBooster = _inventory.enemyBooster;

		// Unknown ids change nothing but still log and raise onApplied; the two ticket products
		// set count to 1 instead of adding to it.
		switch (productId) {
			case "香水 x1":
				enemyBooster.Acuire(1);
				break;
			case "香水 x10":
				enemyBooster.Acuire(10);
				break;
			case "香水 x20":
				enemyBooster.Acuire(20);
				break;
			case "香水 x80":
				enemyBooster.Acuire(80);
				break;
			case "魔法缎带":
				_inventory.gainExpTicket.count = 1;
				break;
			case "幸运缎带":
				_inventory.gainRarityTicket.count = 1;
				break;
		}

		if (Debug.isDebugBuild) {
			Debug.Log(
				"EnemyBooster=" + enemyBooster.count + 
				"\nGainExp=" + _inventory.gainExpTicket.count + 
				"\nGainRarity=" + _inventory.gainRarityTicket.count
			);
		}

		onApplied(this, EventArgs.Empty);
	}
}
