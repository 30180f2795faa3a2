/*
 * Fills a grid with one shop item for each normal product id, looked up in the purchase products
 * store. It refreshes the existing items whenever that store raises onApplied. Awake subscribes
 * and OnDestroy unsubscribes. Start must fetch the grid's scroll view before UpdateItems runs,
 * because UpdateItems resets it.
 */
using System;
using System.Linq;
using UnityEngine;

public class ShopItems : MonoBehaviour
{
    public ShopItem itemPrefab;

    public UIGrid grid;
	// Variables
    private UIScrollView _scrollView;
    private PurchaseProducts _purchaseProducts;

    // Functions

    void Awake()
    {
        _purchaseProducts = Linker.Get<PurchaseProducts>();
        _purchaseProducts.onApplied += OnApplied;
    }

    void OnDestroy()
    {
        _purchaseProducts.onApplied -= OnApplied;
    }

    // Use this for initialization
	void Start ()
    {
        _scrollView = grid.GetComponent<UIScrollView>();
        UpdateItems();
	}

    void UpdateItems()
    {
        // Old entries are cleared first, so repeated calls do not stack copies of the same
        // products.
        ClearItems();

        var the = Constants.Purchase.normalProductIds.Select((id) =>
        {
            return _purchaseProducts.store.GetProduct(id);
        }).ToArray();

        foreach (var item in the)
        {
            var shopItem = Instantiate(itemPrefab) as ShopItem;
            grid.AddChild(shopItem.transform);
            shopItem.transform.localScale = Vector3.one;
            shopItem.Initialize(item);
        }

        grid.Reposition();
        _scrollView.ResetPosition();
    }

    void ClearItems()
    {
        var items = grid.GetChildList();
        // Children are taken from the end backward, and each is moved under this object before it
        // is destroyed.
        for (var i = items.Count - 1; i >= 0; i--)
        {
            var trans = items[i];
            grid.RemoveChild(trans);
            trans.parent = transform;
            Destroy(trans.gameObject);
        }

        var scrollView = grid.GetComponent<UIScrollView>();
        if (scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    void OnApplied(object sender, EventArgs args)
    {
        // Each grid child is expected to carry a ShopItem, and it is refreshed in place rather
        // than rebuilt.
        foreach (var trans in grid.GetChildList())
        {
            var sitem = trans.GetComponent<ShopItem>();
            sitem.Refresh();
        }
    }
}
