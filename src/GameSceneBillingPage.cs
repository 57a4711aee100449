/*
 * Runs a single in-app purchase through the Prime31 Google billing plugin as one page of the page
 * state machine. Init subscribes to the plugin's manager events and starts billing setup. The
 * support callback sets canMakePayments, and StartState reads it to decide whether to query
 * inventory for the single product id. The inventory callback stores the product list that
 * UpdateState prints and enables the Done button, and pressing Done starts the purchase. The later
 * purchase callbacks only rewrite the message, except success, which also calls
 * GunManager.UnlockPayed.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class GameSceneBillingPage : Page 
{
	/// <summary>
	/// Only the billing support callbacks set this, and it stays false until billingSupportedEvent
	/// arrives, so a page opened before that reports that payments are unavailable.
	/// </summary>
	private bool canMakePayments;

	public PageManager m_mgrPage;
	public UIButton    m_buttonBack;
	public UIButton    m_buttonDone;
	public TextMesh    m_textTitle;
	public TextMesh    m_textMessage;
	
	/// <summary>
	/// Set when Done is pressed so that UpdateState stops overwriting the message with product
	/// details once a purchase is underway.
	/// </summary>
	bool m_startPurchase;
	
	// Put your public key from the developer console here. This key is for example purpose only. DO NOT INCLUDE ANY KEYS IN YOUR
	// APPLICATION SINCE THEY ARE INSECURE. Read up on InAppBilling V3 for details.
	// https://developer.android.com/google/play/billing/billing_integrate.html#billing-tasks
	string GOOGLE_PLAY_PUBLIC_KEY = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	/// <summary>
	/// The inventory callback replaces this list as a whole. Until then it is empty, so UpdateState
	/// leaves the message untouched.
	/// </summary>
	List<GoogleSkuInfo> m_products = new List<GoogleSkuInfo>();
	
	protected override void Init()
	{
		base.Init();
		
		m_objRoot.transform.localPosition = Page.s_posPageInvisible;
		
		m_buttonBack.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonDone.OnUIButttonClickedHandler += OnButtonClicked;
		
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		
		// The handlers are attached before init so that the supported or not-supported result of
		// this call has a listener.
		GoogleIAB.init( GOOGLE_PLAY_PUBLIC_KEY );
	}
	
	public override void StartState()
	{
		base.StartState();
		
		m_objRoot.transform.localPosition = Page.s_posPageVisible;
		m_startPurchase = false;
		
		m_textMessage.text	=	"Purchasing.... Please wait!";
		
		if (canMakePayments)
		{
			string[] skus = new string[]{ "headhuntar0001" };
			GoogleIAB.queryInventory( skus );
		}
		else
		{
			m_textMessage.text	=	"Cannot make in app payments!";
		}
		
		// Done stays hidden and disabled until the inventory query succeeds. If payments are
		// unsupported or the query fails, nothing on this visit turns it back on.
		m_buttonDone.m_UIImageNormal.IsVisible	=	false;
		m_buttonDone.IsEnabled 					= 	false;
	}
	
	public override void UpdateState()
	{
		base.UpdateState();
		
		if( !m_startPurchase )
		{
			foreach( GoogleSkuInfo product in m_products )
			{
				// The message is assigned rather than appended, so with several products only the
				// last one in the list is shown each frame.
				m_textMessage.text = "Name: " + product.title + "\n Price: " + product.price + "\n";
			}
		}
	}
	
	public override void EndState()
	{
		base.EndState();
		
		m_objRoot.transform.localPosition = Page.s_posPageInvisible;
		
		m_buttonDone.m_UIImageNormal.IsVisible	=	true;
		m_buttonDone.IsEnabled					=	true;
	}
	
	/// <summary>
	/// Detaches each of the seven handlers that Init attached, matching them one for one.
	/// </summary>
	private void End()
	{
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
	}
	
	public void OnButtonClicked(UIButton aButton)
	{
        InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");

		if (aButton == m_buttonBack)
		{
			m_mgrPage.ChangeState(PageState.MENU);
		}
		else if (aButton == m_buttonDone)
		{
			// Setting this first stops the next UpdateState from replacing the processing message
			// below with the product details.
			m_startPurchase	=	true;
			
			m_textMessage.text	=	"Processing purchase, please wait!";
			GoogleIAB.purchaseProduct("headhuntar0001");
			
			// Done is disabled again so this button cannot start a second purchase of the same id
			// while one is pending.
			m_buttonDone.m_UIImageNormal.IsVisible	=	false;
			m_buttonDone.IsEnabled 					= 	false;
		}
	}

	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		canMakePayments = true;
	}
	
	
	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
		canMakePayments = false;
	}
	
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "QueryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		foreach( GoogleSkuInfo s in skus )
		{
			Debug.Log( s.ToString() + "\n" );
		}
		
		// Get the Products' info
		m_products	=	skus;
		
		// Enabling Done only here means a purchase can be started only after a successful
		// inventory query.
		m_buttonDone.m_UIImageNormal.IsVisible	=	true;
		m_buttonDone.IsEnabled 					= 	true;
	}
	
	
	void queryInventoryFailedEvent( string error )
	{
		m_textMessage.text	=	"Cannot get products info!";
		Debug.Log( "QueryInventoryFailedEvent: " + error );
	}
	
	
	void purchaseFailedEvent( string error )
	{
		m_textMessage.text	=	"Purchase Failed!";
		Debug.Log( "PurchaseFailedEvent: " + error );
	}
	
	
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		// The unlock is applied as soon as success is reported. The awaiting-verification callback
		// only changes the message and unlocks nothing.
		GunManager.UnlockPayed();
		
		m_textMessage.text	=	"Purchase Successful!";
		Debug.Log( "PurchaseSucceededEvent: " + purchase );
	}
	
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		m_textMessage.text	=	"Purchase Awaiting Confirmation!";
		Debug.Log( "PurchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}
}
