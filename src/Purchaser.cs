using UnityEngine;
using Stores;

/// <summary>
/// Buys the remove-ads product from the store; only the store's answer unlocks it.
/// </summary>
public class Purchaser : MonoBehaviour
{
    public static Purchaser instance = null;
    const string removeAdsProductId = "remove_ads";
    // Localization ID of "Purchase failed. Please try again later."
    const int purchaseFailedId = 30;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void BuyNonConsumable()
    {
        EventManager.Instance().Dispatch(new object[] { EventName.OPENLOADINGADS });
        AppStore.Purchase(removeAdsProductId, OnPurchaseAnswer);
    }

    void OnPurchaseAnswer(bool paid)
    {
        EventManager.Instance().Dispatch(new object[] { EventName.CLOSELOADINGADS });
        if (paid)
        {
            SaveData._instance.player.IsBuyRemoveAds = true;
            SaveData._instance._SetData();
            EventManager.Instance().Dispatch(new object[] { EventName.AWARD });
            EventManager.Instance().Dispatch(new object[] { EventName.RemoveAdsEnableFalse });
        }
        else
        {
            EventManager.Instance().Dispatch(new object[] { EventName.OPENMESSAGEUNDERFRAME, purchaseFailedId });
        }
    }
}
