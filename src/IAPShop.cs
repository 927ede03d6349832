/*
 * Shows or hides each shop item's apply and buy buttons from its buttonStatus, and on Apply
 * records the chosen dress in PlayerPrefs under "CurrentDress", the key PlayerCustomization reads.
 * Refresh asks every item to update itself, then half a second later redoes the same button
 * visibility pass that Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class IAPShop : MonoBehaviour
{
    public List<ShopItem> panelItems = new List<ShopItem>();

    void Start()
    {

        if (panelItems.Count > 0)
        {

            foreach (var items in panelItems)
            {
                // Applied hides both buttons, InStock shows only apply, AvliableToBuy shows only
                // buy; any other status leaves the buttons as they were.
                switch (items.buttonStatus)
                {
                    case ShopItem.ButtonStatus.Applied:
                        items.applyButton.gameObject.SetActive(false);
                        items.buyButton.gameObject.SetActive(false);
                        break;
                    case ShopItem.ButtonStatus.InStock:
                        items.applyButton.gameObject.SetActive(true);
                        items.buyButton.gameObject.SetActive(false);
                        break;
                    case ShopItem.ButtonStatus.AvliableToBuy:
                        items.applyButton.gameObject.SetActive(false);
                        items.buyButton.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public void Refresh()
    {
        foreach (var items in panelItems)
            items.RefreshItem();

        // Buttons are reset 0.5 seconds after RefreshItem, from whatever buttonStatus each item
        // holds by then.
        Invoke("RefreshList", 0.5f);
    }
    void RefreshList()
    {
        if (panelItems.Count > 0)
        {

            foreach (var items in panelItems)
            {
                // Same status-to-button mapping as in Start.
                switch (items.buttonStatus)
                {
                    case ShopItem.ButtonStatus.Applied:
                        items.applyButton.gameObject.SetActive(false);
                        items.buyButton.gameObject.SetActive(false);
                        break;
                    case ShopItem.ButtonStatus.InStock:
                        items.applyButton.gameObject.SetActive(true);
                        items.buyButton.gameObject.SetActive(false);
                        break;
                    case ShopItem.ButtonStatus.AvliableToBuy:
                        items.applyButton.gameObject.SetActive(false);
                        items.buyButton.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }
    public void Apply(int ButtonNumber)
    {
        // The old value is saved before overwriting: Apply(3) while CurrentDress is 1 leaves
        // PreviousDress 1 and CurrentDress 3.
        PlayerPrefs.SetInt("PreviousDress", PlayerPrefs.GetInt("CurrentDress"));
        PlayerPrefs.SetInt("CurrentDress", ButtonNumber);
        Refresh();
    }
}
