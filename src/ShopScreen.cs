/*
 * Screen state that sets forceBlockTextAd while it is shown and clears it on exit. OnEnter also
 * calls setPPVolue on a component of the main camera. Back resets the shop menu buttons and
 * switches to the Home screen.
 */
using System.Collections;
using UnityEngine;

public class ShopScreen : MonoBehaviour, IState
{
    public UILabel AdsPPUI;

    private YoumiU3dDemo youmiU3dDemo;

    // Functions

    public void OnEnter(Hashtable parameters)
    {
        Linker.Get<AdvertisementControl>().forceBlockTextAd = true;

        youmiU3dDemo = Camera.main.GetComponent<YoumiU3dDemo>();

        youmiU3dDemo.setPPVolue();

    }

    public void OnExit()
    {
        Linker.Get<AdvertisementControl>().forceBlockTextAd = false;
    }

    public void ScreenBack()
    {
		ShopMenuButtonControl tempShopMenuButtonControl = Linker.Get<ShopMenuButtonControl>();
		tempShopMenuButtonControl.SetScreenButton();

        var screenRoot = Linker.Get<ScreenRoot>();
        screenRoot.ChangeScreen("Home");
    }

}
