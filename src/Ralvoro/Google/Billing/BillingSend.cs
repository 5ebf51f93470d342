/*
 * Forwards billing and dialog requests to the current Android activity by Java method name. Every
 * public method funnels into CallActivityFunction, which does nothing off Android and runs the
 * call on the UI thread. Callers get no result back.
 */
using UnityEngine;

namespace Ralvoro.Google.Billing {
	public class BillingSend {

		public const string DATA_SPLITTER = "|";
		public const string DATA_EOF = "endofline";

		public static void connectToBilling(string _product, string _base64EncodedPublicKey) {
			CallActivityFunction("connectToBilling", _product, _base64EncodedPublicKey);
		}

		public static void retrieveProducDetails() {
			CallActivityFunction("retrieveProducDetails");
		}

		public static void consume(string _SKU) {
			CallActivityFunction("consume", _SKU);
		}

		public static void purchase(string _SKU) {
			// Without a payload, an empty string is sent so the Java side always gets two
			// arguments.
			CallActivityFunction("purchase", _SKU, string.Empty);
		}

		public static void purchase(string _SKU, string _developerPayload) {
			CallActivityFunction("purchase", _SKU, _developerPayload);
		}
		
		/// <summary>
		/// Defaults the button labels to "Yes" and "No".
		/// </summary>
		public static void showDialog(string title, string message) {
			BillingSend.showDialog(title, message, "Yes", "No");
		}

		public static void showDialog(string title, string message, string yes, string no) {
			CallActivityFunction("showDialog", title, message, yes, no);
		}
		
		public static void showMessage(string title, string message) { 
			BillingSend.showMessage(title, message, "Ok");
		}
		
		public static void showMessage(string title, string message, string ok) { 
			// The name string must match the Java method exactly, including case, which differs
			// here from showDialog.
			CallActivityFunction("ShowMessage", title, message, ok);
		}
		
		public static void showRateDialog(string title, string message, string yes, string laiter, string no, string url) {
			CallActivityFunction("ShowRateDialog", title, message, yes, laiter, no, url);
		}


		/// <summary>
		/// _args are passed to the Java method in order, so their count and types must fit its
		/// signature.
		/// </summary>
		private static void CallActivityFunction(string _methodName, params object[] _args) {
			if(Application.platform != RuntimePlatform.Android) return;

			try {
				AndroidJavaClass _classUP           = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject _activity         = _classUP.GetStatic<AndroidJavaObject>("currentActivity"); 

				// The Java call runs later on the UI thread, so an exception raised there escapes
				// the catch below; only failures in looking up the activity or posting the call
				// are logged.
				_activity.Call("runOnUiThread", new AndroidJavaRunnable(
					delegate() { _activity.Call(_methodName, _args); } ));

				MonoBehaviour.print("BillingSend-->>  " + _methodName);

			} catch(System.Exception e) {
				Debug.LogWarning(e.Message);
			}
		}
	}
}
