/*
 * On click, loads the "Shop/Discount Shop Items" prefab from Resources. It places a copy under
 * parent at unit scale, 220 units below the parent's origin.
 */
using UnityEngine;

public class ShowDiscountShopItemsButton : MonoBehaviour
{
    public Transform parent;

    // Functions

    void OnClick()
    {
        Show();
    }

    public void Show()
    {
        var prefab = Resources.Load("Shop/Discount Shop Items") as GameObject;
        GameObject obj = Instantiate(prefab) as GameObject;
        
        obj.transform.parent = parent;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localPosition = new Vector3(0f, -220f, 0);
    }
}
