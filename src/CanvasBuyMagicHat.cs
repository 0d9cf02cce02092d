/*
 * Button handlers for the magic hat pop-up. Each handler logs an analytics event, then buys an
 * item through the Soomla store, opens the tutorial prefab, or closes the panel.
 */
using UnityEngine;
using Soomla.Store;
public class CanvasBuyMagicHat : CanvasGame
{

    public void ButtonBuyMagicHat()
    {
        GlobalServices.googleAnalytics.LogEvent("Magic Hat Menu", "Click", "Buy", 0);
        StoreInventory.BuyItem(InAppAssets.THREE_MAGIC_HATS);
    }

    public void ButtonNoAds()
    {


        GameData gameData = GameData.getSharedGamedata();
        // While ads are enabled, the ad removal is bought; otherwise the CanvasDidRemoveAds prefab
        // is shown instead.
        if (gameData.isAdmobEnable)
        {
            GlobalServices.googleAnalytics.LogEvent("Home", "Click", "Remove Ads", 0);
            StoreInventory.BuyItem(InAppAssets.REMOVE_ADS_PRODUCT_ID);

        }
        else
        {
            GameObject didRemove = Resources.Load("Prefab/CanvasDidRemoveAds") as GameObject;
            Instantiate(didRemove);
        }

    }

    public void ButtonBack()
    {

        GlobalServices.googleAnalytics.LogEvent("Magic Hat Menu", "Click", "Back", 0);
        HidePanelMain();
    }

    public void ButtonQuestion()
    {
        GlobalServices.googleAnalytics.LogEvent("Magic Hat Menu", "Click", "View Tutorial", 0);
        GameObject tutorial = Resources.Load("Prefab/CanvasMagicHatTutorial") as GameObject;
        Instantiate(tutorial);
    }

}
