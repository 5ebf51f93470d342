/*
 * Shows an Android toast by passing the current activity, the message and a duration code to a
 * static Java "show" method. The one-argument form defaults to the short duration.
 */
using UnityEngine;

namespace Ralvoro.Notification.Toast {
	public class Toast {

		public enum DurationShow { 
			LENGTH_SHORT = 0,
			LENGTH_LONG = 1
		};
		
	public static void f_ToastShow(string _message) {
		Toast.f_ToastShow (_message, Toast.DurationShow.LENGTH_SHORT);
	}
	
	public static void f_ToastShow(string _message, Toast.DurationShow _duration) { 
		AndroidJavaClass _classUnity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject _activity = _classUnity.GetStatic<AndroidJavaObject> ("currentActivity");
		
		AndroidJavaClass _classRalvoro = new AndroidJavaClass("com.ralvoro.notifications.Notifications");
		
		MonoBehaviour.print ("toast start");
		
		// The enum's int value, 0 for short and 1 for long, is what the Java side receives.
		_classRalvoro.CallStatic ("show", _activity, _message, (int)_duration);
		
		MonoBehaviour.print ("toast end");
	}
	
	}
}
