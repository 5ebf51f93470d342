namespace Ralvoro.Google.Billing {
	public class Billing {

		// товары приложения, через запятую
		private const string M_PRODUCTS   = "admob";
		private const string M_PUBLIC_KEY = "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX";

		/// <summary>
		/// Set by BillingListener once the store reports the connection.
		/// </summary>
		public static bool s_isInited { get; internal set; }

		/// <summary>
		/// The store answers the BillingListener object, so it is made sure to exist before connecting.
		/// </summary>
		public static void init() {
			BillingListener _listener = BillingSingletone<BillingListener>.instance;
			BillingSend.connectToBilling(M_PRODUCTS, M_PUBLIC_KEY);
		}

		public static void consume(string _SKU) {
			BillingSend.consume(_SKU);
		}
	}
}
