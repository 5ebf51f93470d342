/*
 * Calls a Java service class with the current Android activity. f_ServiceInit registers with the
 * given game ID, and f_ServiceStart starts the service with only the activity. Each call looks up
 * the activity afresh, and neither one checks the platform first.
 */
using UnityEngine;

namespace Ralvoro.Service {
	public class Service {

		public static void f_ServiceInit(string _ServiceGameID) {
			AndroidJavaClass _classUnity  = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity    = _classUnity.GetStatic<AndroidJavaObject> ("currentActivity");			
			AndroidJavaClass _classStart   = new AndroidJavaClass ("com.ralvoro.service.StartService");

			_classStart.CallStatic ("registrationServ", _activity, _ServiceGameID);
		}

		public static void f_ServiceStart () { 
			AndroidJavaClass _classUnity 	= new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject _activity		= _classUnity.GetStatic<AndroidJavaObject> ("currentActivity");
			AndroidJavaClass _classStart   	= new AndroidJavaClass ("com.ralvoro.service.StartService");
		
			_classStart.CallStatic ("startServ", _activity);
		}
	}
}
