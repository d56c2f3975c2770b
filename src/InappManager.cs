/*
 * Keeps one InappManager across scene loads and sends no-ads purchases and restores through a
 * StoreController built for the single product id, with this object as its listener.
 * ProcessPurchase then hands a matching product to GameManager.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class InappManager : MonoBehaviour, IStoreListener
{
    public static InappManager Instance { get; private set; }

    const string NoAdsId = "noads";

    StoreController store;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
        store = new StoreController(this, NoAdsId);
    }

    public void BuyNoAds()
    {
        store.InitiatePurchase(NoAdsId);
    }

    public void Restore()
    {
        store.RestoreTransactions();
    }

    /// <summary>
    /// A paid no-ads answer, bought or restored, goes to GameManager.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        if (e.purchasedProduct.id == NoAdsId)
        {
            GameManager.Instance.SetBoughtNoAds();
        }
        // Complete is returned for every product, including ids other than noads, which change
        // nothing.
        return PurchaseProcessingResult.Complete;
    }
}
