/*
 * Gathers static entry points for ads, toasts, an Android background service, rating links and
 * in-app billing, handing each call on to the matching wrapper with this class's fixed IDs and
 * banner settings. The purchase callback records analytics and, for one product, unlocks a feature
 * on the scene's View. Billing calls do nothing until Billing reports that it is initialised.
 */
using UnityEngine;
using Ralvoro.Admob.Banner;
using Ralvoro.Admob.Inter;
using Ralvoro.Notification.Toast;
using Ralvoro.Service;
using Ralvoro.Google.Billing;

public class ManagerGoogle : MonoBehaviour { 
	
	private const string M_BANNER_ID = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private const string M_INTER_ID  = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
	private const string M_SERVICE_ID = "23";

	/// <summary>
	/// Stored banner placement, reused by f_BannerInit and the no-argument f_BannerPosition.
	/// </summary>
	private static float  					  M_OFFSET_WIDTH         = 0.0f;
	private static float 					  M_OFFSET_HEIGHT        = 0.00f;
	private static BannerPosition.PositionType M_BANNER_POSITION = BannerPosition.PositionType.TOP_CENTER;
		
	private void Start () { } 
	
	public static void f_BannerInit() {
		Banner.f_Init (M_BANNER_ID, (int)M_BANNER_POSITION, M_OFFSET_WIDTH, M_OFFSET_HEIGHT);		
	}
	
	/// <summary>
	/// Puts the banner back at the stored top-centre position with zero offsets, undoing any custom
	/// placement.
	/// </summary>
	public static void f_BannerPosition() {
		Banner.f_Position ((int)M_BANNER_POSITION, M_OFFSET_WIDTH, M_OFFSET_HEIGHT);		
	}
	
	public static void f_BannerPosition(BannerPosition.PositionType _bPos, float _offsetX, float _offsetY) {
		Banner.f_Position ((int)_bPos, _offsetX, _offsetY);		
	}
	
	public static void f_BannerShow() {
		Banner.f_Show ();		
	}
	
	public static void f_BannerHide() {
		Banner.f_Hide ();	
	}

	public static void f_BannerRefresh() {
		Banner.f_Refresh ();	
	}

	public static void f_InterInit() {
		Inter.f_Init (M_INTER_ID);
	}

	public static void f_InterLoadAndShow() {
		Inter.f_LoadAndShow ();	
	}
	
	public static void f_InterLoad() {
		Inter.f_Load ();	
	}
	
	public static void f_InterShow() {
		Inter.f_Show ();	
	}

	public static void f_ToastShow(string _message) { 
		Toast.f_ToastShow (_message);	
	}

	public static void f_ToastShow(string _message, Toast.DurationShow _duration) { 
		Toast.f_ToastShow (_message, _duration);	
	}

	/// <summary>
	/// Each rating or link action first logs a GoTo event, then opens its link.
	/// </summary>
	public static void f_AssessYourSite() {
		GAB.f_Track_Event( new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.AssessSite, "OK", 0f));
		Application.OpenURL("http://studio.example/");
	} 
	
	public static void f_AssessYourGame() {
		GAB.f_Track_Event( new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.AssessGame, "OK", 0f));
		Application.OpenURL("market://search?q=pub:");
	}
	
	public static void f_AssessYourGoogle() {
		GAB.f_Track_Event( new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.AssessGoogle, "RATED", 0f));
		Application.OpenURL("market://details?id=com.example.UPuzzleRect");
	}

	public static void f_ServiceInit() {
		Service.f_ServiceInit (M_SERVICE_ID);
	}
	
	public static void f_ServiceStart() {
		Service.f_ServiceStart ();	
	}

	public static void f_BillingInit() {
		Billing.init ();	
	}

	/// <summary>
	/// A purchase made before billing is initialised is silently ignored.
	/// </summary>
	public static void f_BillingPurchase(string _SKU) {
		if (Billing.s_isInited) {
			BillingSingletone<BillingListener>.instance.purchase(_SKU);
		}
	}

	public static void f_BillingConsume(string _SKU) {
		// Consumes only when the listener's inventory already shows the product as bought;
		// otherwise the call is a no-op.
		if (Billing.s_isInited && BillingSingletone<BillingListener>.instance.s_inventory.IsProductPurchased(_SKU)) {
			Billing.consume(_SKU);
		}
	}
	
	/// <summary>
	/// Logs both a Buy event and a transaction with fixed amount strings in USD.
	/// </summary>
	public static void f_OnPurchase(GooglePurchaseTemplate _purchase) {
		GAB.f_Track_Event( new GAB_Event(GAB_Event.Category.Buy, _purchase.m_SKU, _purchase.m_orderId, 0f));
		GAB.f_Track_Transaction (new GAB_Transaction (_purchase.m_orderId, _purchase.m_SKU, "1.0d", "0.1d", "0.0d", "USD"));
		// The "admob" product needs a View in the scene; if FindObjectOfType finds none, the cast
		// gives null and the call throws.
		if (_purchase.m_SKU == "admob") {
			((View)FindObjectOfType (typeof(View))).f_Buy_Admob ();
		}

	}
	
	public static void f_OnConsume(GooglePurchaseTemplate _purchase){
	}

}
