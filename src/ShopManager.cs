using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Bridges Unity IAP to the game: registers the five products, starts purchases and grants their
/// rewards into PlayerPrefs when the store reports a purchase.
/// </summary>
public class ShopManager : MonoBehaviour, IStoreListener {

    /// <summary>
    /// Static, so the references outlive this object and are shared by every ShopManager; a later
    /// instance sees them already set and skips initialization.
    /// </summary>
    private static IStoreController m_StoreController;          // The Unity Purchasing system.
    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    // General product identifiers for the non-consumable and consumable products.
    // Use these handles in the code to reference which product to purchase. Also use these values 
    // when defining the Product Identifiers on the store.
    public static string removeads = "remove";
    /// <summary>
    /// These identifiers must match the product IDs defined on each store; ProcessPurchase compares
    /// them ordinally, so case matters.
    /// </summary>
    public static string gold1 = "gold1";
    public static string gold2 = "gold2";
    public static string gold3 = "gold3";
    public static string gold4 = "gold4";
    void Start()
    {
        
        // If we haven't set up the Unity Purchasing reference
        if (m_StoreController == null)
        {
            // Begin to configure our connection to Purchasing
            InitializePurchasing();
        }
    }
    /// <summary>
    /// Safe to call repeatedly: once both store references are set it returns without building a
    /// second configuration.
    /// </summary>
    public void InitializePurchasing()
    {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        // Add a product to sell / restore by way of its identifier.
        builder.AddProduct(removeads, ProductType.NonConsumable);
        // Continue adding the consumable products.
        builder.AddProduct(gold1, ProductType.Consumable);
        builder.AddProduct(gold2, ProductType.Consumable);
        builder.AddProduct(gold3, ProductType.Consumable);
        builder.AddProduct(gold4, ProductType.Consumable);
        // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
        // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
        UnityPurchasing.Initialize(this, builder);
    }
    /// <summary>
    /// Both references are assigned together in OnInitialized, so until that callback runs, every
    /// purchase request is refused.
    /// </summary>
    private bool IsInitialized()
    {
        // Only say we are initialized if both the Purchasing references are set.
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
    public void BuyRemoveAds()
    {
        // Buy the non-consumable product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        BuyProductID(removeads);
    }
    /// <summary>
    /// Only values 1 to 4 start a purchase; any other value does nothing and logs nothing.
    /// </summary>
    public void BuyGold(int opt)
    {
        // Buy the selected consumable gold product using its general identifier. Expect a response either 
        // through ProcessPurchase or OnPurchaseFailed asynchronously.
        switch (opt) {
            case 1:
                BuyProductID(gold1);
                break;
            case 2:
                BuyProductID(gold2);
                break;
            case 3:
                BuyProductID(gold3);
                break;
            case 4:
                BuyProductID(gold4);
                break;
        }
        
    }
    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // If the look up found a product for this device's store and that product is ready to be sold ... 
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                // ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
                // asynchronously.
                m_StoreController.InitiatePurchase(product);
            }
            // Otherwise ...
            else
            {
                // ... report the product look-up failure situation  
                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }
        // Otherwise ...
        else
        {
            // ... report the fact Purchasing has not succeeded initializing yet. Consider waiting longer or 
            // retrying initialization.
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions) {
        // Purchasing has succeeded initializing. Collect our Purchasing references.
        Debug.Log("OnInitialized: PASS");

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;
        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;
    }
    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }
    /// <summary>
    /// Rewards are written to PlayerPrefs before Complete is returned, because Complete tells the
    /// store not to deliver this purchase again at the next launch. An identifier matching none of
    /// the five grants nothing but is still completed.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args) {

        // A non-consumable product has been purchased by this user.
        if (String.Equals(args.purchasedProduct.definition.id, removeads, StringComparison.Ordinal))
        {
            // The ad-removal flag is stored under the same "remove" key, with value 1 meaning
            // owned; redelivery of a restore just writes 1 again.
            PlayerPrefs.SetInt("remove", 1);
        }
        // Or ... a consumable gold product has been purchased by this user.
        else if (String.Equals(args.purchasedProduct.definition.id, gold1, StringComparison.Ordinal)){
            // Gold per pack: gold1 gives 500, gold2 2000, gold3 5000 and gold4 20000.
            addGold(500);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, gold2, StringComparison.Ordinal))
        {
            addGold(2000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, gold3, StringComparison.Ordinal))
        {
            addGold(5000);
        }
        else if (String.Equals(args.purchasedProduct.definition.id, gold4, StringComparison.Ordinal))
        {
            addGold(20000);
        }

        // Return a flag indicating whether this product has completely been received, or if the application needs 
        // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
        // saving purchased products to the cloud, and when that save is delayed. 
        return PurchaseProcessingResult.Complete;
    }
    /// <summary>
    /// Adds to the saved gold total, starting from 0 when no "gold" key exists yet.
    /// </summary>
    private void addGold(int ammount) {
        int prevGold;
        // if has key, add new ammount
        if (PlayerPrefs.HasKey("gold"))
        {
            prevGold = PlayerPrefs.GetInt("gold");
        }
        else { prevGold = 0; }
        // For example, a saved total of 500 plus a gold2 pack (2000) stores 2500.
        int newGold = prevGold + ammount;
        PlayerPrefs.SetInt("gold", newGold);
        Debug.Log(PlayerPrefs.GetInt("gold"));
    }
    /// <summary>
    /// Logs the store-specific ID rather than the general identifier used elsewhere in this class.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
    }

    public void openURL(string URL) {
        Application.OpenURL(URL);
    }
}
