// The public calls of ManagerGoogle and BillingSend on the Java-side stand-ins, and the billing rules
// they rest on.
using System.Collections.Generic;
using System.Linq;
using com.unity3d.player;
using Ralvoro.Admob.Banner;
using Ralvoro.Google.Billing;
using Ralvoro.Notification.Toast;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a new instance, and its Dispose, inherited from Checked, fails the test if any
/// logged line starts with "exception", because the player loop would only have logged a script's
/// throw.
/// </summary>
public class GoogleTests : Checked {
	/// <summary>
	/// Prefix of every call logged against the Unity activity; tests append the method name and its
	/// arguments.
	/// </summary>
	private const string c_activity = "java com.unity3d.player.UnityPlayerActivity.";

	/// <summary>
	/// Player.s_log keeps growing across tests, because Launch never clears it, so each test
	/// compares only the lines after its own mark.
	/// </summary>
	private static List<string> LoggedAfter(int _mark) {
		return Player.s_log.Skip(_mark).ToList();
	}

	private static BillingInventory Inventory() {
		// Play.Launch clears the singleton's instance field, so this reads the inventory of the
		// listener the current launch uses.
		return BillingSingletone<BillingListener>.instance.s_inventory;
	}

	[Fact]
	public void AdCallsReachTheJavaSideWithTheirIdsPositionsAndOffsets() {
		Play.Launch();
		// The mark is taken after Launch, so lines the launch itself logs stay out of the
		// comparison.
		int _mark = Player.s_log.Count;
		ManagerGoogle.f_BannerInit();
		// Without arguments the banner is placed like init's defaults, position(1, 0, 0);
		// BOTTOM_CENTER with 0.5 and 0.25 is logged as position(4, 0.5, 0.25).
		ManagerGoogle.f_BannerPosition();
		ManagerGoogle.f_BannerPosition(BannerPosition.PositionType.BOTTOM_CENTER, 0.5f, 0.25f);
		ManagerGoogle.f_BannerShow();
		ManagerGoogle.f_BannerHide();
		ManagerGoogle.f_BannerRefresh();
		ManagerGoogle.f_InterInit();
		ManagerGoogle.f_InterLoad();
		ManagerGoogle.f_InterShow();
		ManagerGoogle.f_InterLoadAndShow();
		Assert.Equal(new[] {
			"java com.ralvoro.admob.AdmobBanner.init(UnityPlayerActivity, ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX, 1, 0, 0)",
			"java com.ralvoro.admob.AdmobBanner.position(1, 0, 0)",
			"java com.ralvoro.admob.AdmobBanner.position(4, 0.5, 0.25)",
			"java com.ralvoro.admob.AdmobBanner.show()",
			"java com.ralvoro.admob.AdmobBanner.hide()",
			"java com.ralvoro.admob.AdmobBanner.refresh()",
			"java com.ralvoro.admob.AdmobInter.init(UnityPlayerActivity, ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY)",
			"java com.ralvoro.admob.AdmobInter.load()",
			"java com.ralvoro.admob.AdmobInter.show()",
			"java com.ralvoro.admob.AdmobInter.loadAndShow()",
		}, LoggedAfter(_mark));
	}

	[Fact]
	public void AToastCarriesItsMessageAndDuration() {
		Play.Launch();
		int _mark = Player.s_log.Count;
		ManagerGoogle.f_ToastShow("Hello");
		ManagerGoogle.f_ToastShow("Bye", Toast.DurationShow.LENGTH_LONG);
		// Only lines starting with "java " are compared, so anything else the toast calls log is
		// ignored; the default duration logs as 0 and LENGTH_LONG as 1.
		List<string> _toasts = LoggedAfter(_mark).FindAll(l => l.StartsWith("java "));
		Assert.Equal(new[] {
			"java com.ralvoro.notifications.Notifications.show(UnityPlayerActivity, Hello, 0)",
			"java com.ralvoro.notifications.Notifications.show(UnityPlayerActivity, Bye, 1)",
		}, _toasts);
	}

	[Fact]
	public void AnUnpaidPurchaseChangesNothing() {
		View _view = Play.Launch();
		// The wait comes before the mark, so anything logged in the first 0.1 s after launch is
		// left out.
		Scene.Wait(0.1f);
		int _mark = Player.s_log.Count;
		ManagerGoogle.f_BillingPurchase("admob");
		Scene.Wait(0.1f);
		Assert.Contains(c_activity + "purchase(admob, )", LoggedAfter(_mark));
		// With m_pays unset, the activity answers code 1, so the inventory, analytics and banner
		// are untouched and the "admob" preference stays 1.
		Assert.Contains("unity BillingListener.OnPurchaseFinished(1|Payment not made)", LoggedAfter(_mark));
		Assert.False(Inventory().IsProductPurchased("admob"));
		Assert.DoesNotContain(LoggedAfter(_mark), l => l.Contains("analytics") || l.Contains("AdmobBanner"));
		Assert.Equal(1, PlayerPrefs.GetInt("admob"));
	}

	[Fact]
	public void APaidAdmobPurchaseIsTrackedAndRemovesTheBanner() {
		Play.Launch();
		Scene.Wait(0.1f);
		// With m_pays set, the activity reports the purchase as paid.
		UnityPlayer.currentActivity.m_pays = true;
		int _mark = Player.s_log.Count;
		ManagerGoogle.f_BillingPurchase("admob");
		Scene.Wait(0.1f);
		Assert.True(Inventory().IsProductPurchased("admob"));
		Assert.Equal(new[] {
			"java com.ralvoro.analytics.Analytics.trackEvent(Buy, admob, GPA.1, 0)",
			"java com.ralvoro.analytics.Analytics.trackTransaction(GPA.1, admob, 1.0d, 0.1d, 0.0d, USD)",
			"java com.ralvoro.admob.AdmobBanner.hide()",
		}, LoggedAfter(_mark).FindAll(l => l.StartsWith("java com.ralvoro")));
		// A paid "admob" purchase sets its preference to 0, after the event, the transaction and
		// the banner hide, in that order.
		Assert.Equal(0, PlayerPrefs.GetInt("admob"));
	}

	[Fact]
	public void ConsumeTakesOnlyAnOwnedProductOutOfTheInventory() {
		Play.Launch();
		Scene.Wait(0.1f);
		int _mark = Player.s_log.Count;
		// The product is not owned yet, so no consume call reaches the activity.
		ManagerGoogle.f_BillingConsume("admob");
		Assert.DoesNotContain(c_activity + "consume(admob)", LoggedAfter(_mark));
		UnityPlayer.currentActivity.m_pays = true;
		ManagerGoogle.f_BillingPurchase("admob");
		Scene.Wait(0.1f);
		ManagerGoogle.f_BillingConsume("admob");
		Scene.Wait(0.1f);
		Assert.Contains(c_activity + "consume(admob)", LoggedAfter(_mark));
		// The answer is code|message, then BillingSend.DATA_EOF, then
		// orderId|package|SKU|payload|signature|token|state; here the payload and signature are
		// empty and state 0 is PURCHASED.
		Assert.Contains("unity BillingListener.OnConsumeFinished(0|OKendoflineGPA.1|com.example.UPuzzleRect|admob|||token.1|0)", LoggedAfter(_mark));
		Assert.False(Inventory().IsProductPurchased("admob"));
	}

	[Fact]
	public void AReconnectRestoresOwnedPurchases() {
		Play.Launch();
		Scene.Wait(0.1f);
		UnityPlayer.currentActivity.m_pays = true;
		ManagerGoogle.f_BillingPurchase("admob");
		Scene.Wait(0.1f);
		// Clearing the local purchases makes the reconnect the only way the product can come back.
		Inventory().ml_purchases.Clear();
		ManagerGoogle.f_BillingInit();
		Scene.Wait(0.1f);
		Assert.True(Inventory().IsProductPurchased("admob"));
		// A single product entry shows the reconnect did not add the product twice.
		Assert.Single(Inventory().ml_products);
	}

	[Fact]
	public void BillingEventsReachListenersByNameOrByIdWithOrWithoutData() {
		Play.Launch();
		BillingListener _listener = BillingSingletone<BillingListener>.instance;
		List<string> _heard = new List<string>();
		EventHandlerFunction _plain = () => _heard.Add("plain");
		DataEventHandlerFunction _withData = e => _heard.Add(e.m_name + "/" + e.m_id + "/" + e.m_data);
		_listener.addEventListener("done", _plain);
		_listener.addEventListener("done", _withData);
		_listener.addEventListener(7, _withData);
		_listener.dispatchEvent("done", "x");
		_listener.dispatch(7);
		_listener.dispatchEvent("7");
		// "7" as a name does not reach the listener on id 7; a dispatch by id gives an empty name
		// and data, and a dispatch by name gives id 0.
		Assert.Equal(new[] { "plain", "done/0/x", "/7/" }, _heard);

		_listener.removeEventListener("done", _plain);
		_listener.dispatch("done", "y");
		_listener.clearEvents();
		// clearEvents removed every listener, so this dispatch adds nothing to _heard.
		_listener.dispatchEvent(7, "z");
		Assert.Equal(new[] { "plain", "done/0/x", "/7/", "done/0/y" }, _heard);
	}

	[Fact]
	public void EachStoreAnswerIsDispatchedWithItsResult() {
		Play.Launch();
		BillingListener _listener = BillingSingletone<BillingListener>.instance;
		List<BillingResult> _results = new List<BillingResult>();
		_listener.addEventListener(BaseEvent.COMPLETE, e => _results.Add((BillingResult)e.m_data));
		// Any nonzero code, here 7, gives a failure that carries the message and no purchase.
		_listener.OnPurchaseFinished("7|Item already owned");
		_listener.OnPurchaseFinished("0|OK" + BillingSend.DATA_EOF + "GPA.9|pkg|coins|load|sig|tok|2");
		Assert.True(_results[0].s_isFailure);
		Assert.Equal(7, _results[0].s_response);
		Assert.Equal("Item already owned", _results[0].s_message);
		Assert.Null(_results[0].purchase);
		GooglePurchaseTemplate _purchase = _results[1].purchase;
		Assert.True(_results[1].s_isSuccess);
		Assert.Equal(new[] { "GPA.9", "pkg", "coins", "load", "sig", "tok" },
			new[] { _purchase.m_orderId, _purchase.m_packageName, _purchase.m_SKU, _purchase.m_developerPayload, _purchase.m_signature, _purchase.m_token });
		Assert.Equal(GooglePurchaseState.REFUNDED, _purchase.me_state);
		// State code 2 maps to REFUNDED, and a refunded purchase is not added to the inventory.
		Assert.False(_listener.s_inventory.IsProductPurchased("coins"));
	}

	[Theory]
	[InlineData("0", GooglePurchaseState.PURCHASED)]
	[InlineData("1", GooglePurchaseState.CANCELED)]
	[InlineData("2", GooglePurchaseState.REFUNDED)]
	[InlineData("5", GooglePurchaseState.CANCELED)]
	public void SetStateMapsTheStoreCodesAndKeepsTheStateOnOthers(string _code, GooglePurchaseState _state) {
		// The start state is CANCELED, so the case with code 5 shows that an unknown code leaves
		// the state as it was.
		GooglePurchaseTemplate _purchase = new GooglePurchaseTemplate { me_state = GooglePurchaseState.CANCELED };
		_purchase.SetState(_code);
		Assert.Equal(_state, _purchase.me_state);
	}

	[Fact]
	public void NativeDialogsReachTheActivityOnItsUiThreadWithTheirTexts() {
		Play.Launch();
		int _mark = Player.s_log.Count;
		BillingSend.showDialog("Leave?", "Progress is kept");
		BillingSend.showMessage("Thanks", "Ads removed");
		BillingSend.showRateDialog("Rate", "Like it?", "Yes", "Later", "No", "market://details?id=x");
		// Each dialog logs runOnUiThread first, then its call, then a print; showDialog gets Yes
		// and No as its buttons, and showMessage gets Ok.
		Assert.Equal(new[] {
			c_activity + "runOnUiThread(runnable)", c_activity + "showDialog(Leave?, Progress is kept, Yes, No)", "print BillingSend-->>  showDialog",
			c_activity + "runOnUiThread(runnable)", c_activity + "ShowMessage(Thanks, Ads removed, Ok)", "print BillingSend-->>  ShowMessage",
			c_activity + "runOnUiThread(runnable)", c_activity + "ShowRateDialog(Rate, Like it?, Yes, Later, No, market://details?id=x)", "print BillingSend-->>  ShowRateDialog",
		}, LoggedAfter(_mark));
	}

	[Fact]
	public void AssessYourGameTracksAndOpensThePublishersPage() {
		Play.Launch();
		int _mark = Player.s_log.Count;
		ManagerGoogle.f_AssessYourGame();
		// The analytics event is sent before the publisher search page is opened.
		Assert.Equal(new[] {
			"java com.ralvoro.analytics.Analytics.trackEvent(GoTo, AssessGame, OK, 0)",
			"url market://search?q=pub:",
		}, LoggedAfter(_mark));
	}
}
