// Billing stand-in: the store PurchaseProducts selects ("EditorStore で動作確認"). No payment
// service is behind it: Buy answers unpaid and nothing is applied. Only a test's own call to
// PayForTest(true) makes it answer paid, and then the product is applied through
// PurchaseProducts.Apply.
using UnityEngine;

public class EditorStore : MonoBehaviour, IStore {

    /// <summary>
    /// Set by PurchaseProducts from Constants.Purchase.productIds.
    /// </summary>
    [HideInInspector]
    public string[] productIds;

    /// <summary>
    /// The price of each product, in the order of Constants.Purchase.productIds.
    /// </summary>
    public string[] prices;

    bool _pays;

    public class Product : IStoreProduct {
        EditorStore _store;
        string _id;
        string _price;

        public Product(EditorStore store, string id, string price) {
            _store = store;
            _id = id;
            _price = price;
        }

        public string title { get { return Localization.Get(_id + " TITLE"); } }
        public string description { get { return Localization.Get(_id + " DESCRIPTION"); } }
        public string price { get { return _price; } }

        public void Buy() {
            _store.Purchase(_id);
        }
    }

    /// <summary>
    /// Null for an id that is not in productIds.
    /// </summary>
    public IStoreProduct GetProduct(string id) {
        int index = System.Array.IndexOf(productIds, id);
        if (index < 0) return null;
        return new Product(this, id, prices[index]);
    }

    /// <summary>
    /// For tests only: whether Buy answers paid.
    /// </summary>
    public void PayForTest(bool pays) {
        _pays = pays;
    }

    void Purchase(string productId) {
        var transaction = Linker.Get<IAPTransaction>();
        transaction.Begin(productId);

        if (_pays) {
            Debug.Log("EditorStore: paid " + productId);
            Linker.Get<PurchaseProducts>().Apply(productId);
        } else {
            Debug.Log("EditorStore: not paid " + productId);
        }

        transaction.End();
    }
}
