/*
 * Wraps the Java interstitial ad class. f_Init reads currentActivity from UnityPlayer through
 * GetStatic and hands it to the Java class with the ad unit id. The other calls each reach a
 * static Java method with no arguments.
 */
using UnityEngine;

namespace Ralvoro.Admob.Inter {
	public class Inter {

		private const string M_CLASS = "com.ralvoro.admob.AdmobInter";

		public static void f_Init(string _interID) {
			AndroidJavaClass _classUnity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity = _classUnity.GetStatic<AndroidJavaObject> ("currentActivity");

			new AndroidJavaClass (M_CLASS).CallStatic ("init", _activity, _interID);
		}

		public static void f_Load() {
			new AndroidJavaClass (M_CLASS).CallStatic ("load");
		}

		/// <summary>
		/// Shows the ad loaded by f_Load.
		/// </summary>
		public static void f_Show() {
			new AndroidJavaClass (M_CLASS).CallStatic ("show");
		}

		public static void f_LoadAndShow() {
			new AndroidJavaClass (M_CLASS).CallStatic ("loadAndShow");
		}
	}
}
