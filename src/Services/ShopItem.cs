using UnityEngine;

/// <summary>
/// One row of the shop: shows a store product, and a tap on it asks to buy it.
/// </summary>
public class ShopItem : MonoBehaviour {

    public UILabel titleLabel,
                   descriptionLabel,
                   priceLabel;

    private IStoreProduct _product;

    public void Initialize(IStoreProduct product) {
        _product = product;
        Refresh();
    }

    public void Refresh() {
        titleLabel.text = _product.title;
        descriptionLabel.text = _product.description;
        priceLabel.text = _product.price;
    }

    /// <summary>
    /// A tap buys the product; the store asks for the payment itself.
    /// </summary>
    void OnClick() {
        _product.Buy();
    }
}
