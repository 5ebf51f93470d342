// Stand-in for the Java side of the game's Android plug-ins: ads, analytics, toasts and services.
// There is no ad network, analytics server, notification or service here: the bridge
// (stubs/UnityEngine/AndroidJava.cs) writes each call with its arguments to the log, and these
// classes only give the calls the place they land on a phone.
using com.unity3d.player;

namespace com.ralvoro.admob {
	public class AdmobBanner {
		public static void init(UnityPlayerActivity activity, string id, int position, float offsetX, float offsetY) { }
		public static void position(int position, float offsetX, float offsetY) { }
		public static void show() { }
		public static void hide() { }
		public static void refresh() { }
	}

	public class AdmobInter {
		public static void init(UnityPlayerActivity activity, string id) { }
		public static void load() { }
		public static void show() { }
		public static void loadAndShow() { }
	}
}

namespace com.ralvoro.analytics {
	public class Analytics {
		public static void trackSession(bool start) { }
		public static void trackScreen(string screen) { }
		public static void trackEvent(string category, string action, string label, long value) { }
		public static void trackTransaction(string id, string affiliation, string revenue, string tax, string shipping, string currency) { }
	}
}

namespace com.ralvoro.notifications {
	public class Notifications {
		public static void show(UnityPlayerActivity activity, string message, int duration) { }
	}
}

namespace com.ralvoro.service {
	public class StartService {
		public static void registrationServ(UnityPlayerActivity activity, string gameId) { }
		public static void startServ(UnityPlayerActivity activity) { }
	}
}

// the service that reminds of the picture unlocked the next day
namespace com.ralvoro.unipuzzle {
	public class StartService {
		public static void startServ(UnityPlayerActivity activity) { }
	}
}
