/*
 * Registers one non-consumable product that unlocks endless mode and three consumable digit packs,
 * then waits for the store to hand over its controller and extensions in OnInitialized. The buy
 * methods and RestorePurchases go through those two fields, so OnInitialized must have run before
 * any of them is called. Each completed or restored purchase comes back through ProcessPurchase,
 * which credits the App found in Awake.
 */
using UnityEngine;
using UnityEngine.Purchasing;

//Sells endless mode and the digit packs through Unity IAP, and grants what was bought
public class Purchase : MonoBehaviour, IStoreListener
{
    public const string endlessModeID = "endless_mode";
    public const string digits6kID = "digits_6000";
    public const string digits16kID = "digits_16000";
    public const string digits60kID = "digits_60000";

    private IStoreController storeController;
    private IExtensionProvider storeExtensions;

    private App GameManager;

    /// <summary>
    /// Found in Awake rather than passed in. In StartScene, App is on this same object and exists
    /// before any Awake runs.
    /// </summary>
    void Awake()
    {
        GameManager = FindObjectOfType<App>();
    }

    void Start()
    {
        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(endlessModeID, ProductType.NonConsumable);
        builder.AddProduct(digits6kID, ProductType.Consumable);
        builder.AddProduct(digits16kID, ProductType.Consumable);
        builder.AddProduct(digits60kID, ProductType.Consumable);
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyEndlessMode()
    {
        storeController.InitiatePurchase(endlessModeID);
    }

    public void Buy6kDigits()
    {
        storeController.InitiatePurchase(digits6kID);
    }

    public void Buy16kDigits()
    {
        storeController.InitiatePurchase(digits16kID);
    }

    public void Buy60kDigits()
    {
        storeController.InitiatePurchase(digits60kID);
    }

    public void RestorePurchases()
    {
        // Only logs the outcome. Restored products come back through ProcessPurchase, which grants
        // them again.
        storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            Debug.Log("RestorePurchases finished: " + result);
        });
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
        storeExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP initialization failed: " + error);
    }

    //Grants what was bought
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        switch (args.purchasedProduct.definition.id)
        {
            case endlessModeID:
                // Set rather than added, so restoring the purchase again leaves the same value.
                GameManager.endlessMode = 31;
                break;
            case digits6kID:
                // Consumables add on every purchase, so a vault of 500 becomes 6500.
                GameManager.digitVault += 6000;
                break;
            case digits16kID:
                GameManager.digitVault += 16000;
                break;
            case digits60kID:
                GameManager.digitVault += 60000;
                break;
        }
        // An unknown id grants nothing but is still reported as complete.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("Purchase of " + product.definition.id + " failed: " + failureReason);
    }
}
