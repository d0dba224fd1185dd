/*
 * Registers five non-consumable products with Unity IAP and keeps the store controller that
 * arrives later through OnInitialized. BuyProductID needs that controller before it can start a
 * purchase. Unity IAP then calls ProcessPurchase, which maps the product id onto GameInfo's flags
 * and skin arrays. The bundle id passes all four checks, so it grants everything the other four
 * grant between them.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app store. Start initialises it with the five products that the screens buy; a completed
/// purchase grants its content, sets InAppBuyCheck for the screens and saves.
/// </summary>
public class InAppManager : MonoBehaviour, IStoreListener
{
    public const string NO_ADS = "no_ads";
    public const string ALL_SKIN_NO_ADS = "allskin_noad";
    public const string ALL_STAGE = "skin_stage_all";
    public const string ALL_PLAYER = "skin_player_all";
    public const string ALL_BALL = "skin_ball_all";

    private IStoreController storeController;

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(NO_ADS, ProductType.NonConsumable);
        builder.AddProduct(ALL_SKIN_NO_ADS, ProductType.NonConsumable);
        builder.AddProduct(ALL_STAGE, ProductType.NonConsumable);
        builder.AddProduct(ALL_PLAYER, ProductType.NonConsumable);
        builder.AddProduct(ALL_BALL, ProductType.NonConsumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyProductID(string productId)
    {
        // storeController stays null until OnInitialized runs, and for good after
        // OnInitializeFailed, so a purchase asked for before then only logs.
        if (storeController == null)
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
            return;
        }
        Product product = storeController.products.WithID(productId);
        if (product != null && product.availableToPurchase)
        {
            storeController.InitiatePurchase(product);
        }
        else
        {
            Debug.Log("BuyProductID FAIL. Not purchasing product: " + productId);
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        GameInfo info = Single<GameInfo>.ins;

        // The checks are separate ifs, not else-ifs, so allskin_noad passes all four: buying it
        // sets NoAdsData, AllStage, AllPlayer and AllBall to 1 and marks every entry of all three
        // skin arrays owned.
        if (id == NO_ADS || id == ALL_SKIN_NO_ADS)
        {
            info.NoAdsData = 1;
        }
        if (id == ALL_STAGE || id == ALL_SKIN_NO_ADS)
        {
            info.AllStage = 1;
            OwnAll(info.Skin_Back);
        }
        if (id == ALL_PLAYER || id == ALL_SKIN_NO_ADS)
        {
            info.AllPlayer = 1;
            OwnAll(info.Skin_Char);
        }
        if (id == ALL_BALL || id == ALL_SKIN_NO_ADS)
        {
            info.AllBall = 1;
            OwnAll(info.Skin_Ball);
        }

        info.InAppBuyCheck = 1;
        info.Save();
        // Complete tells Unity IAP the content has been granted, so this purchase is not handed to
        // ProcessPurchase again.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("OnPurchaseFailed: " + product.definition.id + ", " + failureReason);
    }

    void OwnAll(int[] skins)
    {
        for (int i = 0; i < skins.Length; i++)
        {
            skins[i] = 1;
        }
    }
}
