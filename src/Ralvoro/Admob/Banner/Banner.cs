/*
 * Forwards banner ad commands to the Java class com.ralvoro.admob.AdmobBanner through Unity's
 * Android bridge, each method building a fresh class handle and calling the Java static method of
 * the same name.
 */
using UnityEngine;

namespace Ralvoro.Admob.Banner {
	public class Banner {

		private const string M_CLASS = "com.ralvoro.admob.AdmobBanner";

		/// <summary>
		/// The Java class keeps the activity, the ad unit id, the position and the offsets for later calls.
		/// </summary>
		public static void f_Init(string _bannerID, int _position, float _offsetX, float _offsetY) {
			AndroidJavaClass _classUnity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			// The activity is read from UnityPlayer's static currentActivity field; only init is
			// handed it.
			AndroidJavaObject _activity = _classUnity.GetStatic<AndroidJavaObject> ("currentActivity");

			new AndroidJavaClass (M_CLASS).CallStatic ("init", _activity, _bannerID, _position, _offsetX, _offsetY);
		}

		/// <summary>
		/// _position takes the numbers of BannerPosition.PositionType, 0 top left to 5 bottom
		/// right.
		/// </summary>
		public static void f_Position(int _position, float _offsetX, float _offsetY) {
			new AndroidJavaClass (M_CLASS).CallStatic ("position", _position, _offsetX, _offsetY);
		}

		public static void f_Show() {
			new AndroidJavaClass (M_CLASS).CallStatic ("show");
		}

		public static void f_Hide() {
			new AndroidJavaClass (M_CLASS).CallStatic ("hide");
		}

		public static void f_Refresh() {
			new AndroidJavaClass (M_CLASS).CallStatic ("refresh");
		}
	}
}
