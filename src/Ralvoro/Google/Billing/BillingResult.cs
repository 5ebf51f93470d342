/*
 * Wraps a billing response code and message, and optionally a purchase. A code of 0 counts as
 * success and any other code counts as failure.
 */
namespace Ralvoro.Google.Billing { 

	public class BillingResult { 

		private string m_message;
		private int m_response;
		private GooglePurchaseTemplate m_purchase;

		/// <summary>
		/// The two-argument constructor leaves purchase null, so callers must check for null before
		/// using it.
		/// </summary>
		public BillingResult(int code, string msg, GooglePurchaseTemplate p): this(code, msg) {
			this.m_purchase = p;
		}

		public BillingResult (int code, string msg) {
			this.m_response = code;
			this.m_message = msg;
		}

		public GooglePurchaseTemplate purchase {
			get {
				return m_purchase;
			}
		}

		public int s_response { get{ return m_response; } }
		public string s_message { get{ return m_message; } }
		public bool s_isSuccess { get{ return m_response == 0; } }
		public bool s_isFailure { get{ return !s_isSuccess; } }
	}	
}
