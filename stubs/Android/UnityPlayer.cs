// Stand-in for the Java side of Android: com.unity3d.player.UnityPlayer, the game's activity and the
// Play billing store behind it. The activity runs what is handed to runOnUiThread and shows native
// dialogs only on that thread; it answers the billing calls by sending their results to the
// BillingListener object, as Android's UnitySendMessage does: records split by "endofline", fields by
// "|", the first record "code|message". The store answers unpaid: a purchase is paid only after a
// test's own call has set m_pays. The bridge (stubs/UnityEngine/AndroidJava.cs) logs every call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.unity3d.player {
	public class UnityPlayer {
		public static UnityPlayerActivity currentActivity;

		public static void UnitySendMessage(string gameObject, string methodName, string message) {
			Player.SendMessage(gameObject, methodName, message);
		}
	}

	public class UnityPlayerActivity {
		private const string c_splitter = "|", c_eof = "endofline";

		public bool m_pays;
		private bool m_onUiThread;
		private string[] ml_products = new string[0];
		private readonly List<string[]> ml_owned = new List<string[]>();
		private int m_orders;

		public void runOnUiThread(AndroidJavaRunnable runnable) {
			m_onUiThread = true;
			try { runnable(); } finally { m_onUiThread = false; }
		}

		public void showDialog(string title, string message, string yes, string no) { UiThread(); }

		public void ShowMessage(string title, string message, string ok) { UiThread(); }

		public void ShowRateDialog(string title, string message, string yes, string later, string no, string url) { UiThread(); }

		public void connectToBilling(string products, string base64EncodedPublicKey) {
			ml_products = products.Split(',');
			Send("OnBillingConnected", "0|Billing connected");
		}

		public void retrieveProducDetails() {
			string _products = "0|OK", _owned = "0|OK";
			foreach (string _sku in ml_products) { _products += c_eof + string.Join(c_splitter, _sku, "0.99", _sku, _sku, "990000", "USD"); }
			foreach (string[] _purchase in ml_owned) { _owned += c_eof + string.Join(c_splitter, _purchase); }
			Send("OnProducDetailsRetrieved", _products);
			Send("OnPurchasesRetrieved", _owned);
		}

		public void purchase(string sku, string developerPayload) {
			if (!m_pays) {
				Send("OnPurchaseFinished", "1|Payment not made");
				return;
			}
			m_orders++;
			string[] _purchase = { "GPA." + m_orders, "com.example.UPuzzleRect", sku, developerPayload, "", "token." + m_orders, "0" };
			ml_owned.Add(_purchase);
			Send("OnPurchaseFinished", "0|OK" + c_eof + string.Join(c_splitter, _purchase));
		}

		public void consume(string sku) {
			string[] _purchase = ml_owned.Find(p => p[2] == sku);
			if (_purchase == null) {
				Send("OnConsumeFinished", "8|Item not owned");
				return;
			}
			ml_owned.Remove(_purchase);
			Send("OnConsumeFinished", "0|OK" + c_eof + string.Join(c_splitter, _purchase));
		}

		private void UiThread() {
			if (!m_onUiThread) { throw new Exception("CalledFromWrongThreadException: only the UI thread may touch views"); }
		}

		private static void Send(string _method, string _data) {
			UnityPlayer.UnitySendMessage("BillingListener", _method, _data);
		}
	}
}
