/*
 * Drives the Tapjoy SDK for a rewarded video, an offerwall, an info placement and the virtual
 * currency, passing results to PS_Plugin or to waiting callbacks. Init connects with the SDK key.
 * HandleConnectSuccess, which the editor calls directly, marks the manager ready, reports to
 * OnInited, subscribes the handlers and creates the placements through SetDelegates, and then asks
 * for the balance. Placement results arrive in the request handlers and are routed by comparing
 * placement names with the APPDATA.TAPJOY names. onCurrencyBalance and m_onOfferwallOpen hold the
 * current callers, and ClearAllCallBackes clears both.
 */
using UnityEngine;
using TapjoyUnity;
public class PS_TapjoyManager : PS_PluginBase
{
	/// <summary>
	/// SetDelegates creates any of these that are still null.
	/// </summary>
	public TJPlacement directPlayPlacement,offerwallPlacement, infoPlacement;

	public delegate void Callback_OnCurrencyBalance(int amount);
    public delegate void Callback_OnOfferwallOpen(bool isSuccess);

	/// <summary>
	/// When true, a successful connect requests the info placement, which is shown once its content
	/// arrives.
	/// </summary>
	public bool isShowInfoOnLoad=true;

    bool _isInited=false;

	Callback_OnCurrencyBalance onCurrencyBalance;

	bool isVideoLoaded=false;

    Callback_OnOfferwallOpen m_onOfferwallOpen;



	public override void Init(Callback_Initted Initted)
	{
	ClearAllCallBackes();
	_isInited=false;
		
		Tapjoy.OnConnectSuccess += HandleConnectSuccess;
		Tapjoy.OnConnectFailure += HandleConnectFailure;
		Tapjoy.Connect(APPDATA.TAPJOY.SDKKEY); 

		base.Init(Initted);
		// In the editor the success path runs straight after Connect, without waiting for the SDK
		// event.
		if (Application.isEditor){
			HandleConnectSuccess();
		}
	}

    public override void ClearAllCallBackes()
    {
        onCurrencyBalance = null;
        m_onOfferwallOpen = null;
        base.ClearAllCallBackes();
    }

	public void HandleConnectSuccess()
	{
		if (isDebugLog){Debug.Log("C#: Handle Connect Success");}
        _isInited=true;
        OnInited( "Tapjoy Connect Success", true);
		
		//turn on the delegates
		SetDelegates(true);



        // The response handler only logs, and a failure goes to PS_Plugin as -1 unless a caller
        // stored onCurrencyBalance.
        Tapjoy.GetCurrencyBalance ();

        if(isShowInfoOnLoad)
        {
			ShowInfo();
        }
	}

    public override bool IsAvaillable()
    {
        return _isInited;
    }
	
	public void HandleConnectFailure() 
	{

        OnInited("Tapjoy Connect Failled", false);
	}
	
	public void HandlePlacementContentDismiss(TJPlacement placement)
	{

		Debug.Log("C#: HandlePlacementContentDismiss");
		
        // The callback is dropped before the refresh, so after a dismiss, earned currency and
        // balance failures go to PS_Plugin only.
        onCurrencyBalance = null;
		Tapjoy.GetCurrencyBalance ();
		
	}

	public void LoadVideo()
	{
        // Ready content is reported at once; otherwise the answer comes later from the request
        // handlers as OnVideoLoaded.
        if(isVideoReady())
        {
            PS_SingletonBehaviour<PS_Plugin>.Instance.OnVideoLoaded(true);
        }
        else
        {
            directPlayPlacement.RequestContent();
        }
	}

	public bool isVideoReady()
	{
		if(directPlayPlacement.IsContentAvailable () && directPlayPlacement.IsContentReady () )
			return true;
		return false;
	}

	public void ShowVideo()
	{
		if(directPlayPlacement.IsContentAvailable ()){
			if(directPlayPlacement.IsContentReady () ){
				directPlayPlacement.ShowContent();
			}
			else
			{
				// This only reloads the video. A later success reports OnVideoLoaded(true) but
				// does not show the video, so ShowVideo must be called again.
				directPlayPlacement.RequestContent ();
			}
		}else
		{
			if(isDebugLog){Debug.Log ("Video PlacementNA ");}
		}
	}

    public void ShowOfferWall(Callback_OnOfferwallOpen onOfferwallOpen)
	{
        if(m_onOfferwallOpen!=null)
        {
            // Together with the next check, this replaces the stored callback with
            // onOfferwallOpen, null included.
            m_onOfferwallOpen=null;
        }

        if(onOfferwallOpen!=null)
        {
            m_onOfferwallOpen=onOfferwallOpen;
        }

        if (Application.isEditor)
        {
            if (m_onOfferwallOpen != null)
            { 
                // In the editor the wall never opens, and the caller gets false at once.
                m_onOfferwallOpen(false);
            }
            return;
        }

		if(offerwallPlacement==null)
		{
			// Created here if SetDelegates has not run or creation failed; if creation fails
			// again, the caller gets false.
			offerwallPlacement= TJPlacement.CreatePlacement(APPDATA.TAPJOY.WALL);
			if(offerwallPlacement!=null){
				offerwallPlacement.RequestContent ();
			}else if(m_onOfferwallOpen!=null)
            {
                m_onOfferwallOpen(false);
            }
		}else
		{
			offerwallPlacement.RequestContent ();
		}
	}

	public void HandlePlacementContentShow(TJPlacement placement)
	{
	Debug.Log("C#: HandlePlacementContentShow");
		// Only the wall reports showing, after HandlePlacementRequestSuccess called ShowContent.
		// The callback stays stored, so each later wall show calls it again.
		if(placement.GetName ()==APPDATA.TAPJOY.WALL)
		{
            if (m_onOfferwallOpen != null)
            {
                m_onOfferwallOpen(true);
            }
		}
	}

	public void ShowInfo()
	{
		
		if(infoPlacement!=null)
		{
			Debug.LogError("Request Info");
			infoPlacement.RequestContent ();
		}else
		{
			Debug.LogError("Info is null");
		}
	}



	/// <summary>
	/// Passing true subscribes the placement, video and currency handlers, creates any missing
	/// placements and requests video content at once. Passing false detaches those handlers and the
	/// connect handlers. Each call with true subscribes again, so a handler runs once per such
	/// call.
	/// </summary>
	void SetDelegates(bool isOn)
	{
		
		if (isOn)
		{
			//placement content
			TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
			TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
			TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
			TJPlacement.OnContentShow += HandlePlacementContentShow;
			
			//video content
			TJPlacement.OnVideoError += HandleVideoError;
			TJPlacement.OnVideoComplete += HandleVideoComplete;

			//points content
			Tapjoy.OnGetCurrencyBalanceResponse += HandleGetCurrencyBalanceResponse;
			Tapjoy.OnGetCurrencyBalanceResponseFailure += HandleGetCurrencyBalanceResponseFailure;
			Tapjoy.OnEarnedCurrency += HandleEarnedCurrency;
			
			if (directPlayPlacement == null)
			{
				directPlayPlacement = TJPlacement.CreatePlacement(APPDATA.TAPJOY.VIDEO);

                if(directPlayPlacement!=null)
                {
                    directPlayPlacement.RequestContent();
                }
			}
			if (infoPlacement == null)
			{
				infoPlacement = TJPlacement.CreatePlacement(APPDATA.TAPJOY.INFO);
			}
			if (offerwallPlacement == null)
			{
				offerwallPlacement = TJPlacement.CreatePlacement(APPDATA.TAPJOY.WALL);
			}
		}
		else
		{
			TJPlacement.OnRequestSuccess -= HandlePlacementRequestSuccess;
			TJPlacement.OnRequestFailure -= HandlePlacementRequestFailure;
			TJPlacement.OnContentDismiss -= HandlePlacementContentDismiss;
			TJPlacement.OnContentShow -= HandlePlacementContentShow;
			TJPlacement.OnVideoError -= HandleVideoError;
			TJPlacement.OnVideoComplete -= HandleVideoComplete;
			Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
			Tapjoy.OnConnectFailure -= HandleConnectFailure;
			Tapjoy.OnGetCurrencyBalanceResponse -= HandleGetCurrencyBalanceResponse;
			Tapjoy.OnGetCurrencyBalanceResponseFailure -= HandleGetCurrencyBalanceResponseFailure;
			Tapjoy.OnEarnedCurrency -= HandleEarnedCurrency;
		}
	}
	
	
	public void HandleEarnedCurrency(string currencyName, int amount)
	{
		if (isDebugLog){Debug.Log("C#: HandleEarnedCurrency: currencyName: " + currencyName + ", amount: " + amount);}
		// Amounts of zero or less are ignored. For example, 50 earned goes both to the stored
		// callback and to PS_Plugin.OnCurrencyEarned, each with 50.
		if(amount>0){

            
            if (onCurrencyBalance != null)
            {
                onCurrencyBalance(amount);
            }

            PS_SingletonBehaviour<PS_Plugin>.Instance.OnCurrencyEarned(amount);
		}
	}


	public void GetCurrencyBalance(Callback_OnCurrencyBalance onCurrencyBalance)
	{
        // Clearing here also drops any waiting offerwall callback.
        ClearAllCallBackes();
		this.onCurrencyBalance = onCurrencyBalance;
		Tapjoy.GetCurrencyBalance ();
	}

	
	/// <summary>
	/// Only logs; the balance is passed to no callback.
	/// </summary>
	public void HandleGetCurrencyBalanceResponse(string currencyName, int balance)
	{
		if (isDebugLog){Debug.Log("C#: HandleGetCurrencyBalanceResponse: currencyName: " + currencyName + ", balance: " + balance);}
	}
	
	public void HandleGetCurrencyBalanceResponseFailure(string error)
	{
		if (isDebugLog){Debug.Log("C#: HandleGetCurrencyBalanceResponseFailure: " +error);}
        if(onCurrencyBalance!=null)
        {
            // -1 marks a failed balance request and goes to the waiting caller if there is one,
            // else to PS_Plugin.
            onCurrencyBalance(-1);
        }else
        {
            PS_SingletonBehaviour<PS_Plugin>.Instance.OnCurrencyEarned(-1);
        }
	}
	
	public void HandlePlacementRequestFailure(TJPlacement placement, string error)
	{
		if (isDebugLog){Debug.Log("C#: HandlePlacementRequestFailure");}
		
		// Matched by placement name: a video failure reports OnVideoLoaded(false), an info failure
		// is only logged, and a wall failure reports the offerwall as not opened.
		if (placement.GetName() == APPDATA.TAPJOY.VIDEO)
		{
			if (isDebugLog){Debug.Log("video loaded failled " +error);}
			isVideoLoaded=false;
            PS_SingletonBehaviour<PS_Plugin>.Instance.OnVideoLoaded(false);
		}
		if (placement.GetName() == APPDATA.TAPJOY.INFO )
        {
            if (isDebugLog) { Debug.LogError("Info Failled "); }
		}

        if (placement.GetName() == APPDATA.TAPJOY.WALL)
        {
            if(m_onOfferwallOpen!=null)
            {
                m_onOfferwallOpen(false);
            }
        }
		
		
	}

	public void HandleVideoError(TJPlacement placement, string message)
	{
		if (isDebugLog){Debug.Log("C#: HandleVideoError for placement " + placement.GetName() + "with message: " + message);}
        // Both video outcomes go to PS_Plugin.OnShownVideo, with no caller callback involved.
        PS_SingletonBehaviour<PS_Plugin>.Instance.OnShownVideo(false);
	}
	

	public void HandleVideoComplete(TJPlacement placement)
	{
		if (isDebugLog){Debug.Log("C#: HandleVideoComplete for placement " + placement.GetName());}
        PS_SingletonBehaviour<PS_Plugin>.Instance.OnShownVideo(true);
	}
	


	
	public void HandlePlacementRequestSuccess(TJPlacement placement)
	{
		// With content available, the video is reported loaded while the wall and info are shown
		// straight away. Without content, only the video reports false.
		if (placement.IsContentAvailable())
		{
		
			if (placement.GetName() == APPDATA.TAPJOY.VIDEO)
			{
				if (isDebugLog){Debug.Log("video loaded success");}
				isVideoLoaded=true;
                PS_SingletonBehaviour<PS_Plugin>.Instance.OnVideoLoaded(true);
			} else if (placement.GetName() == APPDATA.TAPJOY.WALL)
            {
                
                placement.ShowContent();
                
			} else if (placement.GetName() == APPDATA.TAPJOY.INFO)
            {
				placement.ShowContent();
				
			}

		}else{
			if (placement.GetName() == APPDATA.TAPJOY.VIDEO)
			{
                if (isDebugLog) { Debug.Log("video loaded successed"); }
				
				isVideoLoaded=false;
                PS_SingletonBehaviour<PS_Plugin>.Instance.OnVideoLoaded(false);
			}
			
		}
        // The wall reports its opening from HandlePlacementContentShow; here only a wall without
        // content is reported, as not opened.
        if(placement.GetName()==APPDATA.TAPJOY.WALL && !placement.IsContentAvailable())
        {
            if (m_onOfferwallOpen != null)
            {
                m_onOfferwallOpen(false);
            }
        }
	}
}
