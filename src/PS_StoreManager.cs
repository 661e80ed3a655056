/*
 * Runs in-app billing through AndroidInAppPurchaseManager for the products listed in
 * PS_Plugin.storeItems. Init registers their SKUs and connects. OnBillingConnected then asks for
 * product details, and OnRetrieveProductsFinised marks the store ready, writes prices to
 * PS_Plugin, consumes owned consumables and reports to OnInited. Purchase and RestoreData keep one
 * caller callback in m_onPurchased, which ClearAllCallBackes resets. A consumable purchase
 * completes only after its consume, and there isIniting decides whether the SKU is restored into
 * PS_Plugin or reported to the caller.
 */
using UnityEngine;


public class PS_StoreManager : PS_PluginBase
{
    /// <summary>
    /// Becomes true only after product details are retrieved, and Purchase and RestoreData refuse
    /// to act until then.
    /// </summary>
    bool _isInited=false;
    /// <summary>
    /// True from Init until the first Purchase. RestoreData does not change it.
    /// </summary>
    bool isIniting;
    public delegate void Callback_purchased(string log,bool isSucess);
    event Callback_purchased m_onPurchased;
    public override void Init(Callback_Initted Initted)
    {
        ClearAllCallBackes();
        isIniting=true;
        if (PS_SingletonBehaviour<PS_Plugin>.Instance.storeItems.Length>0)
        {
            foreach (StoreItem item in PS_SingletonBehaviour<PS_Plugin>.Instance.storeItems)
            {
                AndroidInAppPurchaseManager.Client.AddProduct(item.SKU);
            }
        }

        AndroidInAppPurchaseManager.ActionProductPurchased +=OnProductPurchased;
        AndroidInAppPurchaseManager.ActionProductConsumed +=OnProductConsumed;

        // Reset before connecting so that a repeated Init reports the store unavailable until the
        // new retrieve succeeds.
        _isInited=false;
        // Attached before Connect so the setup result has a handler when it arrives.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Client.Connect();

        base.Init(Initted);
    }

    public void Purchase(string ID, Callback_purchased onPurchased)
    {
        ClearAllCallBackes();
        m_onPurchased=onPurchased;
        // From here on, successful consumes go to the caller rather than to PS_Plugin.OnRestored.
        isIniting=false;
        if (_isInited)
        {
            AndroidInAppPurchaseManager.Client.Purchase(ID);
        }
        else
        {
            if(onPurchased!=null)
            {
                // When billing isn't ready the caller gets a fixed failure message at once, and
                // nothing is sent to the billing client.
                onPurchased("Billing Not Connected",false);
            }
        }
    }

    public override void ClearAllCallBackes()
    {
        m_onPurchased=null;

        base.ClearAllCallBackes();
    }

    public override bool IsAvaillable()
    {
        return _isInited;
    }

    void OnProductPurchased(BillingResult result)
    {
        if (result.IsSuccess)
        {
            // A consumable is not reported yet; its success reaches the caller from
            // OnProductConsumed once the consume finishes.
            if (PS_SingletonBehaviour<PS_Plugin>.Instance.IsConsumable(result.Purchase.SKU))
            {

                AndroidInAppPurchaseManager.Client.Consume(result.Purchase.SKU);
            }
            else
            {
                if (m_onPurchased != null) { m_onPurchased(result.Purchase.SKU, true); }
            }
        }
        else
        {
            if(isDebugLog){Debug.LogError ("Purchased Responce: " + result.Response.ToString() + " " + result.Message);}
            if (m_onPurchased != null) { m_onPurchased("Purchased Responce: " + result.Response.ToString () + " " + result.Message, false); }

        }
    }

    void OnProductConsumed(BillingResult result)
    {
        if (result.IsSuccess)
        {
            // Startup consumes come from OnRetrieveProductsFinised for items still owned, so they
            // are handed to PS_Plugin.OnRestored.
            if(isIniting)
            {
                PS_SingletonBehaviour<PS_Plugin>.Instance.OnRestored(result.Purchase.SKU);
            }
            else
            {
                if (m_onPurchased != null){m_onPurchased(result.Purchase.SKU, true);}
            }
        }
        else
        {
            // Consume failures during startup are only logged, since no purchase caller is
            // waiting.
            if(!isIniting)
            {
                if (m_onPurchased != null){m_onPurchased("Cousume Responce: " + result.Response.ToString () + " " + result.Message, false);}
            }
            if(isDebugLog){  Debug.LogError ("Cousume Responce: " + result.Response.ToString() + " " + result.Message);}
        }
    }

    public void RestoreData(Callback_purchased onPurchased)
    {
        Debug.Log("RestoreData ");

        ClearAllCallBackes();
        m_onPurchased=onPurchased;
        if (_isInited)
        {
            Debug.Log("RestoreData " + _isInited);
            // Reuses the startup handler, so a restore also refreshes prices, consumes owned
            // consumables and calls OnInited again, while owned non-consumables reach the stored
            // callback.
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
        else
        {
            Debug.Log("RestoreData " + _isInited);
            if (m_onPurchased != null)
            {
                // When billing isn't ready the callback gets an empty log and false.
                m_onPurchased(string.Empty, false);
            }
        }
    }

    void OnBillingConnected(BillingResult result)
    {
        // One-shot: the handler is detached on the first setup result.
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if (result.IsSuccess)
        {
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
        }
        else
        {
            
            // A connection failure ends initialization here, and _isInited stays false.
            OnInited("Connection Responce: " + result.Response.ToString () + " " + result.Message, false);
        }

    }
    void OnRetrieveProductsFinised(BillingResult result)
    {
        Debug.Log("OnRetrieveProductsFinised " + result.IsSuccess);

        // Also one-shot, because both the connect path and RestoreData attach it anew before each
        // retrieve.
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if (result.IsSuccess)
        {
            _isInited=true;

            foreach (GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products)
            {
                if(isDebugLog){Debug.Log("Loaded product: " + p.Title);}
                // The localized price of each retrieved product is written to PS_Plugin under its
                // SKU.
                PS_SingletonBehaviour<PS_Plugin>.Instance.SetItem(p.SKU, p.LocalizedPrice);
            }

            foreach (StoreItem item in PS_SingletonBehaviour<PS_Plugin>.Instance.storeItems)
            {
                if (item.isConsumable)
                {
                    if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(item.SKU))
                    {
                        // Owned consumables are consumed again, and while isIniting is true the
                        // result goes to PS_Plugin.OnRestored.
                        AndroidInAppPurchaseManager.Client.Consume(item.SKU);
                    }
                }
                else
                {
                    if (AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(item.SKU))
                    {
                        // Called once per owned non-consumable, with an empty log. Init cleared
                        // the callback, so at startup this reaches a caller only if Purchase or
                        // RestoreData stored one in the meantime.
                        if (m_onPurchased != null){ m_onPurchased(string.Empty, true);}
                    }
                }
            }


            OnInited("Connection Responce: " + result.Response.ToString () + " " + result.Message, true);
        }
        else
        {  OnInited("Connection Responce: " + result.Response.ToString () + " " + result.Message, false);
        }
    }
}
