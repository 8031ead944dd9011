/*
 * Hidden when ads are already removed; a purchase stores AdsRemoved = 1, raises
 * ShopPanel.AdsRemovedEvent and hides it.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour
{
    private void Awake()
    {
        if (ShopPanel.removeAdsBought)
        {
            gameObject.SetActive(false);
        }
    }

    public void PurchasedRemoveAds()
    {
        PlayerPrefs.SetInt("AdsRemoved", 1);
        ShopPanel.AdsRemovedEvent?.Invoke();
        gameObject.SetActive(false);
    }
}
