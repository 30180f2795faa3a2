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

    void OnClick() {
        var dialog = Linker.Get<AppDialogs>().root.Show<PurchaseItemDialog>("Purchase Item Dialog", false);
        dialog.title = _product.title;
        dialog.body = _product.description;
        dialog.price = _product.price;
        dialog.yes = Localization.Get("STATUS_WINDOW_ITEM_INFORMATION_YES");
        dialog.no = Localization.Get("STATUS_WINDOW_ITEM_INFORMATION_NO");

        // Either answer closes the dialog; Buy is called only on yes.
        dialog.onSelect += (yes) => {
            if (yes) {
                _product.Buy();
            }
            dialog.Close();
        };
    }
}
