/*
 * Wraps Unity Purchasing for the game. It registers consumable and subscription product IDs
 * supplied by the in-app purchase manager, caches the store's product list for price, currency and
 * title lookups, and turns store purchase events into server registration requests. A purchase
 * goes from PurchaseProduct through BuyProductID to the store, which calls back ProcessPurchase.
 * That method either posts the receipt to the server, whose reply lands in Success or Fail, or
 * reports completion at once. The pending caller callback and the product ID under verification
 * are kept in fields between those steps and cleared once a result is delivered.
 * InitializePurchasing must reach OnInitialized before buying or fetching extra products can work.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;
using UnityEngine.UI;
using System.Text.RegularExpressions;
using MiniJSON;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using UnityEngine.Purchasing;


/// <summary>
/// Puts the component under a custom path in the Add Component menu. The class is also the listener
/// passed to UnityPurchasing.Initialize, so the store calls OnInitialized, ProcessPurchase and
/// OnPurchaseFailed on it.
/// </summary>
[AddComponentMenu("Star Chef Interfaces/IAPInterface")]

public class IAPInterface : MonoBehaviour,IStoreListener
{
    /// <summary>
    /// Static, so every instance sees the same connection; it is set only in OnInitialized, and
    /// IsInitialized needs both this and the extension provider.
    /// </summary>
    private static IStoreController m_StoreController;        // The Unity Purchasing system.

    private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

    /// <summary>
    /// Cached store catalogue; it stays null until OnInitialized runs or an additional fetch
    /// completes, and every lookup method returns empty or false while it is null.
    /// </summary>
    private Product[] m_productsArray;

    /// <summary>
    /// Backing reference for SharedInstance; Awake overwrites it, so the most recently awakened
    /// component becomes the shared one.
    /// </summary>
    private static IAPInterface s_globalRef;

    /// <summary>
    /// Filled by InitFromJSON from the "tools" array of a config dictionary.
    /// </summary>
    private List<string> mToolConfig;

    private List<string> mPackageList;

    /// <summary>
    /// Handed to the Google Play configuration as the public key in InitializePurchasing.
    /// </summary>
    public static string kAndroidLicenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// Pending purchase callback taking (success, productId, transactionId); only one is held, so a
    /// second PurchaseProduct call replaces the first caller's handler.
    /// </summary>
    private System.Action<bool,string,string> mCompletionHandler;

    /// <summary>
    /// Static hook fired after the catalogue loads, after a server verification reply and after
    /// subscription products are fetched, so listeners can refresh prices or subscription state.
    /// </summary>
    public  static System.Action mProductFetchCompletionCallback;

    private bool mIsRootedDevice;

    /// <summary>
    /// When true, ProcessPurchase sends new (non-restore) purchases to the server instead of
    /// completing them locally.
    /// </summary>
    public bool mShouldVerifyReceipt;

    /// <summary>
    /// Passed as the developer payload to InitiatePurchase on every purchase.
    /// </summary>
    private string developerPayLoadString = "ajkshdgkadsfjalsdlkjsdhflaksdj";

    private ConfigurationBuilder mConfigbuilder;

    /// <summary>
    /// Raw receipt of the last auto-renewing subscription found by
    /// GetValidSubscribedProductDataList; ReportSubscriptionRenewal clears it.
    /// </summary>
    private string mCurrentSubscriptionReceipt;

    /// <summary>
    /// Product ID awaiting a server reply; empty means nothing is being verified, and Success and
    /// Fail check it before calling the pending handler.
    /// </summary>
    private string mVeifyingProductID = string.Empty;

    private bool mNeedToRefreshIOSReceipt;

    /// <summary>
    /// Limits the fetch callback in ProcessPurchase's non-verified branch to a single call per
    /// instance.
    /// </summary>
    private bool mRefreshSubscriptionStatus;

    void Awake()
    {
        // Registering here means an instance placed in a scene becomes the shared one without
        // going through SharedInstance.
        s_globalRef = this;
        mPackageList=new List<string>();
        mToolConfig=new List<string>();
        // Receipt verification is on by default, so purchases go to the server unless a caller
        // turns it off.
        mShouldVerifyReceipt = true;
        mNeedToRefreshIOSReceipt = true;
        mRefreshSubscriptionStatus = true;
    }

    void OnDestroy()
    {
    }

    void Start()
    {
        // Begins store initialization as soon as the component starts; prices and purchases stay
        // unavailable until OnInitialized arrives.
        FetchAllInappPurchaseProducts();
    }

	public string GetCurrentSucbscriptionReciept()
    {
        return mCurrentSubscriptionReceipt;
    }

    public void FetchAllInappPurchaseProducts()
    {
        // Store setup is asynchronous; the catalogue is cached later in OnInitialized.
        RequestProductData(productListReceived);
    }

	public void RestorePurchasedProducts(System.Action<bool> restoreCompletionHandler) {
        bool iapResult = false;

        // Forwards to RestorePurchases, which reports false at once if the store is not
        // initialized.
        RestorePurchases(restoreCompletionHandler);
	}

    public static IAPInterface SharedInstance()
    {
        // Creates the component on demand on a new GameObject under the shared interface parent.
        // AddComponent runs Awake, which also assigns the static reference.
        if (s_globalRef == null)
        {
            GameObject parent = InterfaceUtility.GetInterfaceUtilityParent();
            GameObject obj = new GameObject("IAPInterface");
            obj.transform.SetParent(parent.transform);
            s_globalRef = obj.AddComponent<IAPInterface>();
        }

        return s_globalRef;
    }

    public void InitFromJSON(Dictionary<string, object> inJsonValue)
    {
        // Clearing first means a config without a "tools" key leaves the list empty rather than
        // keeping earlier entries.
        mToolConfig.Clear();

        if (inJsonValue != null && inJsonValue.ContainsKey("tools") == true)
        {
            List<object> toolList=inJsonValue["tools"] as List<object>;

            if (toolList != null)
            {
                for (int i = 0; i < toolList.Count; i++)
                {
                    // An entry that is not a string becomes null through the as cast and is still
                    // added.
                    string str=toolList[i] as string;

                    mToolConfig.Add(str);
                }
            }
        }
    }


	public void PurchaseProduct(string productID, int quantity, System.Action<bool,string,string> completionHandler)//Step -1 : Purchase Actions
	{
        bool result=true;
        bool toolResult=false;

        // Blocks the purchase when the cached price string has text but no digit 1 to 9 in it (a
        // free or malformed price). An empty price, meaning the product is not cached, still
        // passes.
        result=isDigitPresentInPrice(productID);

        int boltsCount=0;

        toolResult=isHackToolInstalled(boltsCount);

        if(result && !toolResult)
        {
			// Stored before BuyProductID, because that method reports its own failures through
			// this field.
			mCompletionHandler = completionHandler;

            BuyProductID(productID);
    	}
        else
        {
            if (completionHandler != null)
            {
                // A rejected purchase returns no product or transaction ID, and no pending handler
                // is stored.
                completionHandler(false,null,null);
            }
        }
	}

    bool isHackToolInstalled(int boltsCount)
    {
        bool result=false;
        return result;
    }

    public bool IsProductFetchedWithId(string productId)
    {
        bool result = false;

        if (m_productsArray != null)
        {
            for(int i=0;i<m_productsArray.Length;i++)
            {
                Product currentProduct=m_productsArray[i];

                // Compares IDs case-insensitively; a productId of null would throw here.
                if (currentProduct.definition.id.ToLower() == productId.ToLower())
                {
                    result = true;
                    break;
                }
            }
        }

        return result;
    }

    public bool isProductPriceListFetched()
    {
        // True once any catalogue has been cached, even if it is empty.
        return (m_productsArray != null) ? true : false;
    }

    public void GetPriceForProduct(string productId, System.Action<string> gotPriceHandler)
    {
        if (m_productsArray != null)
        {
            // Answers synchronously from the cache when it exists.
            string price = GetPriceForProductInProductList(productId);
            if (gotPriceHandler != null)
            {
                gotPriceHandler(price);
            }
        }
        else
        {
            // With no cache, the handler is deferred into a product request callback, which
            // receives null when no list came back.
            RequestProductData((productListReceived) =>
            {
                string price = null;
                if (productListReceived != null)
                {
                    price = GetPriceForProductInProductList(productId);
                }
                if (gotPriceHandler != null)
                {
                    gotPriceHandler(price);
                }
            });
        }

    }


    void purchaseFailedEvent(string inResponse,int Failed)
    {
        if (mCompletionHandler != null)
        {
            mCompletionHandler(false, null,null);
        }
    }

    /// <summary>
    /// Handles the server reply to a purchase registration. The reply's "message_data" dictionary
    /// must be present, or the lookups below throw.
    /// </summary>
    void Success(object inObject)
    {
        bool iapResult=true;

        Dictionary<string, object> dict = inObject as Dictionary<string, object>;
        Dictionary<string, object> dictMessageData=dict["message_data"] as Dictionary<string, object>;

        if (dictMessageData.ContainsKey("status") == true)
        {
            int paymentStatus = 0;
            paymentStatus = Convert.ToInt32(dictMessageData["status"]);

            // Only a status of 301 counts as success; any other value fails the purchase. If the
            // key is missing, the result stays true.
            if (paymentStatus != 301)
            {
                iapResult = false;
            }
        }

        string transactionId = null; 
        if (dictMessageData.ContainsKey("transaction_id") == true)
        {
            transactionId=Convert.ToString(dictMessageData["transaction_id"]);
        }

        if (iapResult == true)
        {
            // A waiting caller gets the result directly. Otherwise, for example after the app
            // restarted mid-purchase, the purchase manager is told the transaction finished.
            if (mCompletionHandler != null && mVeifyingProductID != string.Empty)
            {
                mCompletionHandler(true, mVeifyingProductID,transactionId);
            }
            else
            {
                StarChef.SCInappPurchaseManager.Instance.TransactionDidFinishUpdate(true, mVeifyingProductID,transactionId);
            }

            if (mProductFetchCompletionCallback != null)
            {
                mProductFetchCompletionCallback();
            }

            // Pending state is cleared only on success; a failed status leaves the handler and
            // product ID in place and only notifies the manager below.
            mCompletionHandler = null;
            mVeifyingProductID = string.Empty;
        }

        StarChef.SCInappPurchaseManager.Instance.VerificationEnd(inObject, iapResult);
    }


    /// <summary>
    /// Called when the registration request itself fails. Pending state is cleared before the
    /// manager and fetch listeners are notified, so a new purchase can start from their callbacks.
    /// </summary>
    void Fail(object inObject)
    {
        if (mCompletionHandler != null && mVeifyingProductID != string.Empty)
        {
            mCompletionHandler(true, mVeifyingProductID,null);
        }

        mCompletionHandler = null;
        mVeifyingProductID = string.Empty;

        // The manager receives true as the verification result here.
        StarChef.SCInappPurchaseManager.Instance.VerificationEnd(inObject, true);

        if (mProductFetchCompletionCallback != null)
        {
            mProductFetchCompletionCallback();
        }
    }

    void RequestProductData(System.Action<Product[]> completionHandler)
    {
        string[] productIds = StarChef.SCInappPurchaseManager.Instance.GetAllProductIds().ToArray();

        // Initializes the store only when the manager supplies at least one product ID and no
        // controller exists yet, so repeated calls do not configure a second store.
        if (productIds != null && productIds.Length > 0 && m_StoreController==null)
        {            
            InitializePurchasing();
        }
    }

    void productListReceived(Product[] productArray)
    {
        m_productsArray = productArray;

        StarChef.SCInappPurchaseManager.Instance.ProductsFetchDidComplete(null);
    }

	public bool isDigitPresentInPrice(string id)
    {
        bool result=false;
        string priceString = GetPriceForProductInProductList(id);

        // Matches any one digit from 1 to 9, so a zero digit alone does not count. For example
        // "$0.99" matches on 9, while "0.00" does not.
        Regex regex = new Regex(@"(1|2|3|4|5|6|7|8|9)");

        bool matchFound = regex.IsMatch(priceString);

        // An empty price, meaning the product is not in the cache or the cache is null, is treated
        // as acceptable so the purchase is not blocked.
        if (matchFound || priceString==string.Empty)
        {
            result = true;
        }

        return result;
    }

    public string GetPriceForProductInProductList(string productId)
    {
        string result = string.Empty;

        if (m_productsArray != null)
        {
            for (int i = 0; i < m_productsArray.Length; i++)
            {
                Product currentProduct = m_productsArray[i];

                // Unlike the currency and title lookups, this match is case-sensitive, so IDs must
                // match the store definition exactly.
                if (currentProduct.definition.id == productId)
                {
                    // Returns the store's localized display string (currency symbol included), not
                    // a number.
                    result = currentProduct.metadata.localizedPriceString;
                    break;
                }
            }
        }

        return result;
    }

    public string GetCurrencyCodeForProductInProductList(string productId)
    {
        string result = string.Empty;

        if (m_productsArray != null)
        {
            for (int i = 0; i < m_productsArray.Length; i++)
            {
                Product currentProduct = m_productsArray[i];

                if (currentProduct.definition.id.ToLower() == productId.ToLower())
                {
                    // ISO 4217 code such as "USD", later sent to the server and used to choose an
                    // exchange rate.
                    result = currentProduct.metadata.isoCurrencyCode;
                    break;
                }
            }
        }

        return result;
    }

    public string GetProductPackName(string inProductId)
    {
        string productPack = string.Empty;

        if (m_productsArray != null)
        {
            for (int i = 0; i < m_productsArray.Length; i++)
            {
                Product currentProduct = m_productsArray[i];

                if (currentProduct.definition.id.ToLower() == inProductId.ToLower())
                {
                    productPack=currentProduct.metadata.localizedTitle;

                    // The title is cut just before the marker, one character earlier, to drop the
                    // separating space. For example, a marker at index 10 keeps characters 0 to 8.
                    // A marker at index 0, or none, keeps the full title.
                    int index=productPack.IndexOf("(Star Chef)");

                    if (index > 0)
                    {
                        productPack = productPack.Substring(0, index-1);
                    }
                    else
                    {
                    }

                    break;
                }
            }
        }

        return productPack;
    }

	public void InitializePurchasing() {
        // If we have already connected to Purchasing ...
        if (IsInitialized())
        {
            // ... we are done here.
            return;
        }

        // Create a builder, first passing in a suite of Unity provided stores.
        mConfigbuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());



        // Every ID from the manager's general list is registered as consumable, so the store lets
        // it be bought again after completion.
        string[] inappProduct=StarChef.SCInappPurchaseManager.Instance.GetAllProductIds().ToArray();

        if (inappProduct != null && inappProduct.Length > 0)
        {
            for (int i = 0; i < inappProduct.Length; i++)
            {
                string productId=inappProduct[i];
                mConfigbuilder.AddProduct(productId, ProductType.Consumable);
            }
        }

        // Subscription IDs are registered separately with the Subscription type, which
        // ProcessPurchase later uses to spot restores and to set is_subscription.
        string[] subscriptionProduct = StarChef.SCInappPurchaseManager.Instance.GetAllSubscriptionProductIds().ToArray();
        if (subscriptionProduct != null && subscriptionProduct.Length > 0)
        {
            for (int i = 0; i < subscriptionProduct.Length; i++)
            {
                string productId = subscriptionProduct[i];
                mConfigbuilder.AddProduct(productId, ProductType.Subscription);
            }
        }

        // Configuring Google Play before Initialize is required; the configuration is read once
        // when initialization starts.
        mConfigbuilder.Configure<IGooglePlayConfiguration>().SetPublicKey(kAndroidLicenseKey);

        // Asynchronous: the result comes back through OnInitialized or OnInitializeFailed on this
        // object.
        UnityPurchasing.Initialize(this, mConfigbuilder);
	}

    public void FetchAdditionalIAPProduct(string productId,System.Action inCompleteAction)
    {
        // Without an initialized store nothing happens and inCompleteAction is not called.
        if (IsInitialized())
        {
            // The same string serves as both the generic ID and the store-specific ID.
            HashSet<ProductDefinition> products = new HashSet<ProductDefinition>(){
                new ProductDefinition(productId, productId,ProductType.Consumable)
            };

            m_StoreController.FetchAdditionalProducts(products, () =>
            {
                // After the fetch, the cache is replaced with the controller's whole product list,
                // so earlier products stay available.
                m_productsArray = m_StoreController.products.all;
                if (m_productsArray != null)
                {
                    for (int i = 0; i < m_productsArray.Length; i++)
                    {
                    }
                }
                if (inCompleteAction != null)
                {
                    inCompleteAction();
                }
            }, null);
        }
    }

    public void FetchAdditionalSubscriptionIAPProducts(List<string> productIdList, System.Action inCompleteAction)
    {
        // Skips the store call, and inCompleteAction, when the list is null or empty or the store
        // is not ready.
        if (productIdList != null && productIdList.Count > 0 && IsInitialized())
        {
            HashSet<ProductDefinition> products = new HashSet<ProductDefinition>();

            for (int i = 0; i < productIdList.Count;i++)
            {
                string productId = productIdList[i];

                ProductDefinition definition=new ProductDefinition(productId, productId, ProductType.Subscription);

                products.Add(definition);
            }

            m_StoreController.FetchAdditionalProducts(products, () =>
            {
                m_productsArray = m_StoreController.products.all;
                if (m_productsArray != null)
                {
                    // Listeners fire only when the refreshed list is non-null, and before
                    // inCompleteAction.
                    if (mProductFetchCompletionCallback != null)
                    {
                        mProductFetchCompletionCallback();
                    }

                    for (int i = 0; i < m_productsArray.Length; i++)
                    {
                        string productId=m_productsArray[i].definition.id;
                    }
                }
                if (inCompleteAction != null)
                {
                    inCompleteAction();
                }
            }, null);
        }
    }

    public bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }

    void BuyProductID(string productId)
    {
        // If Purchasing has been initialized ...
        if (IsInitialized())
        {
            // ... look up the Product reference with the general product identifier and the Purchasing 
            // system's products collection.
            Product product = m_StoreController.products.WithID(productId);

            // Unknown or unavailable products fail at once through the pending handler. The store
            // is not contacted, and ProcessPurchase will not run for this attempt.
            if (product != null && product.availableToPurchase)
            {
                m_StoreController.InitiatePurchase(product, developerPayLoadString);
            }
            else
            {
                if (mCompletionHandler != null)
                {
                    // Unlike PurchaseProduct's early rejection, this failure includes the product
                    // ID.
                    mCompletionHandler(false, productId,null);
                }
                mCompletionHandler = null;
            }
        }
        else
        {
            if (mCompletionHandler != null)
            {
                mCompletionHandler(false, productId,null);
            }
            mCompletionHandler = null;
        }
    }


    //
    // --- IStoreListener
    //

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Purchasing has succeeded initializing. Collect our Purchasing references.

        // Overall Purchasing system, configured with products for this application.
        m_StoreController = controller;

        // Store specific subsystem, for accessing device-specific store features.
        m_StoreExtensionProvider = extensions;

        // Caches the full catalogue at once, so price, currency and title lookups work from this
        // point on.
        m_productsArray = m_StoreController.products.all;
        if (m_productsArray != null)
        {
            for (int i = 0; i < m_productsArray.Length; i++)
            {
            }

            if (mProductFetchCompletionCallback != null)
            {
                // The listener fires only when a product list is present.
                mProductFetchCompletionCallback();
            }
        }
        else
        {
        }
    }


    /// <summary>
    /// No retry is made here; later RequestProductData calls retry because the controller is still
    /// null.
    /// </summary>
    public void OnInitializeFailed(InitializationFailureReason error)
    {

        // Purchasing set-up has failed but we can retry to proceed 
    }


    //
    // --- IStoreListener
    //

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        // Called by the store for new purchases and for restored transactions.
        Product purchasedProduct = args.purchasedProduct;
        string productID = purchasedProduct.definition.id;

        bool isRestorePurchase = false;

        // A subscription or non-consumable delivered while the manager is restoring, or outside an
        // active purchase, counts as a restore and is not sent to the server. Consumables always
        // go through verification when it is on.
        if (purchasedProduct.definition.type == ProductType.Subscription || purchasedProduct.definition.type == ProductType.NonConsumable)
        {
            if (StarChef.SCInappPurchaseManager.Instance.IsRestoringPurchase() || !StarChef.SCInappPurchaseManager.Instance.IsPurchasing())
            {
                isRestorePurchase = true;
            }
        }

        if (mShouldVerifyReceipt && !isRestorePurchase)//Step-3 Verifying Product Info and sending it to Server in order to making changes to db and get Response
        {
            string currencyCode = SharedInstance().GetCurrencyCodeForProductInProductList(productID);

            double pack_cost = StarChef.SCInappPurchaseManager.Instance.getCostOfPurchasedProduct(productID);
            double usCost = pack_cost;

            string costStr = StarChef.SCInappPurchaseManager.Instance.GetProductCostString(productID);
            // The local cost is parsed from the manager's cost string, while us_cost keeps the
            // manager's catalogue cost.
            double local_cost = StarChef.SCUtilities.GetDoubleValueFromCurrency(costStr);

            if (StarChef.SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
            {
                double exchageRate = StarChef.SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, StarChef.SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                // Converts only with a positive rate. For example, a local cost of 4.99 and a rate
                // of 1.1 give a pack_cost of 5.489; a rate of 0 leaves the catalogue cost.
                if (exchageRate > 0)
                {
                    pack_cost = local_cost * exchageRate;
                }
                else
                {
                }
            }

            // Unity's unified receipt is JSON whose "Payload" holds the store's own receipt. On
            // Google Play that payload is JSON again, with "json" and "signature" fields, which
            // are unpacked below.
            Dictionary<string, object> receiptDic=Json.Deserialize(args.purchasedProduct.receipt) as Dictionary<string, object>;

            Dictionary<string, object> jsonDic = new Dictionary<string, object>();

            string orderId = null;

            if (receiptDic.ContainsKey("Payload"))
            {
                // Without a Payload key, jsonDic stays empty and receipt and signature are sent as
                // empty strings.
                jsonDic=Json.Deserialize(receiptDic["Payload"].ToString()) as Dictionary<string, object>;
            }
            

            string json = string.Empty;
            if (jsonDic.ContainsKey("json"))
            {
                json = jsonDic["json"].ToString();
            }

            string signature = string.Empty;
            if (jsonDic.ContainsKey("signature"))
            {
                signature=jsonDic["signature"].ToString();
            }

            // The manager is told verification started before the request is built, and the
            // matching VerificationEnd comes from Success or Fail.
            StarChef.SCInappPurchaseManager.Instance.VerificationStart(null);

            Dictionary<string, object> requestDic = new Dictionary<string, object>();
            requestDic.Add("storeID", 0);
            requestDic.Add("currency",currencyCode);
            requestDic.Add("local_cost", local_cost);
            requestDic.Add("us_cost", usCost);
            requestDic.Add("receipt",json);
            requestDic.Add("signature", signature);
            requestDic.Add("productID", purchasedProduct.definition.id);
            requestDic.Add("pack_cost", pack_cost);
            requestDic.Add("shd_restore", false);
            requestDic.Add("is_subscription", (purchasedProduct.definition.type == ProductType.Subscription) ? true : false);

            if (purchasedProduct.definition.type == ProductType.Subscription)
            {
                string packID = StarChef.SCInappPurchaseManager.Instance.GetPackId(productID);

                // The isFreeTrial key is added only in this case; otherwise the request omits it.
                if (!StarChef.SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(packID))
                {
                    requestDic.Add("isFreeTrial", true);
                }
            }

            requestDic.Add("isOffer", StarChef.SCInappPurchaseManager.Instance.isOfferPack());

            requestDic.Add("dimension", StarChef.SCInappPurchaseManager.Instance.getCustomDimensionForPurchase(productID));

            // Recorded before posting so the reply handlers know which product they complete.
            mVeifyingProductID = productID;
            
            // The server reply is routed to Success or Fail on this object.
            StarChef.SCNetworkInterface.Instance().PostRequest(requestDic, StarChef.SC_MESSAGE_TYPE.SCM_INAPP_PURCHASE_REGISTER, this, null, Success, Fail, true);
        }
        else
        {
            if (mCompletionHandler != null)
            {
                // Restores and unverified purchases report success at once with no transaction ID.
                mCompletionHandler(true,productID,null);
            }

            if (mProductFetchCompletionCallback != null && mRefreshSubscriptionStatus)
            {
                mProductFetchCompletionCallback();
                mRefreshSubscriptionStatus = false;
            }

            mCompletionHandler = null;
        }
        
        // Returning Complete ends the transaction in the store immediately, before the server
        // reply arrives; a consumable is then spent even if verification later fails.
        return PurchaseProcessingResult.Complete;
    }


    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        if (mCompletionHandler != null)
        {
            mCompletionHandler(false,null,null);
        }
    }

    /// <summary>
    /// The handler must not be null: every path that reports a result calls it directly.
    /// </summary>
    public void RestorePurchases(System.Action<bool> restoreCompletionHandler)
    {
        // If Purchasing has not yet been set up ...
        if (!IsInitialized())
        {
            // ... report the failure and stop restoring.
            restoreCompletionHandler(false);
            return;
        }

        // If we are running on an Apple device ... 
        if (Application.platform == RuntimePlatform.IPhonePlayer ||Application.platform == RuntimePlatform.OSXPlayer)
        {
            // ... begin restoring purchases

            // Fetch the Apple store-specific subsystem.
            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
            // the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
            apple.RestoreTransactions((result) =>
            {
                if (result)
                {
                    restoreCompletionHandler(true);
                }
                else
                {
                    restoreCompletionHandler(false);
                }

            });
        }
        else
        {
            // We are not running on an Apple device. No work is necessary to restore purchases.
        }
    }

    /// <summary>
    /// Returns the Google Play receipts of subscriptions that are still set to renew. It returns
    /// null when the store is not initialized and an empty list when none qualify.
    /// </summary>
    public List<GooglePlayReceipt> GetValidSubscribedProductDataList()
    {

        if (!IsInitialized())
            return null;

        List<GooglePlayReceipt> list = new List<GooglePlayReceipt>();

        // Checks receipts against the Google Play key data only, with no Apple data, and requires
        // the receipt to belong to this app's identifier.
        var validator = new CrossPlatformValidator(GooglePlayTangle.Data(), null, Application.identifier);
        foreach (var product in m_StoreController.products.all)
        {
            
            if (product.definition.type == ProductType.Subscription && product.hasReceipt)
            {
                IPurchaseReceipt[] purchaseReceipts = validator.Validate(product.receipt);

                if (purchaseReceipts != null && purchaseReceipts.Length > 0)
                {


                    GooglePlayReceipt validReceipt = null;

                    for (int i = 0; i < purchaseReceipts.Length; i++)
                    {
                        // The validated receipts may cover several products, so the one whose
                        // productID matches this product is picked.
                        GooglePlayReceipt tempReceipt = purchaseReceipts[i] as GooglePlayReceipt;

                        if (tempReceipt.productID == product.definition.id)
                        {
                            validReceipt = tempReceipt;
                            break;
                        }
                    }

                    GooglePurchaseData purchaseData = new GooglePurchaseData(product.receipt);

                    //checking if user turned off the auto renewing
                    if (purchaseData.json.autoRenewing.ToLower().Equals("true") && validReceipt!=null)
                    {
                        list.Add(validReceipt);
                        // Each qualifying product overwrites this, so after the loop it holds the
                        // last one found.
                        mCurrentSubscriptionReceipt= product.receipt;
                    }
                }
                else
                {
                    
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Registers a subscription renewal with the server through the same message type as a new
    /// purchase. The short ID is expanded to the full pack ID first.
    /// </summary>
    public void ReportSubscriptionRenewal(string inProductID,string inReciept)
    {
        string productID = StarChef.SCInappPurchaseManager.Instance.GetCompletePackId(inProductID);

        string currencyCode = SharedInstance().GetCurrencyCodeForProductInProductList(productID);

        double pack_cost = StarChef.SCInappPurchaseManager.Instance.getCostOfPurchasedProduct(productID);
        double usCost = pack_cost;

        string costStr = StarChef.SCInappPurchaseManager.Instance.GetProductCostString(productID);
        double local_cost = StarChef.SCUtilities.GetDoubleValueFromCurrency(costStr);

        if (StarChef.SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
        {
            double exchageRate = StarChef.SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, StarChef.SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

            if (exchageRate > 0)
            {
                pack_cost = local_cost * exchageRate;
            }
            else
            {
            }
        }


        Dictionary<string, object> requestDic = new Dictionary<string, object>();
        requestDic.Add("storeID", 0);
        requestDic.Add("currency", currencyCode);
        requestDic.Add("local_cost", local_cost);
        requestDic.Add("us_cost", usCost);
        // The receipt is sent as given, with an empty signature, unlike ProcessPurchase, which
        // unpacks json and signature from the payload.
        requestDic.Add("receipt", inReciept);
        requestDic.Add("signature", string.Empty);
        requestDic.Add("productID", productID);
        requestDic.Add("pack_cost", pack_cost);
        requestDic.Add("shd_restore", false);

        requestDic.Add("is_subscription", true);

        requestDic.Add("isFreeTrial", false);

        requestDic.Add("isOffer", false);

        requestDic.Add("dimension", StarChef.SCInappPurchaseManager.Instance.getCustomDimensionForPurchase(productID));

        mVeifyingProductID = productID;

        // No success or fail handler is passed here, so Success and Fail are not set up as
        // handlers for this request.
        StarChef.SCNetworkInterface.Instance().PostRequest(requestDic, StarChef.SC_MESSAGE_TYPE.SCM_INAPP_PURCHASE_REGISTER, this, null, null, null, true);

        // Cleared right after posting, so GetCurrentSucbscriptionReciept returns null until the
        // list is rebuilt.
        mCurrentSubscriptionReceipt = null;
        // The event uses the short ID passed in, not the expanded pack ID.
        StarChef.SCEventManager.Instance.SendSubscrpitionInAppEvents(inProductID);
        
    }

}
