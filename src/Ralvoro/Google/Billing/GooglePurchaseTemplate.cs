/*
 * Holds one store purchase's fields as strings plus a parsed purchase state.
 */
namespace Ralvoro.Google.Billing { 
	
	public class GooglePurchaseTemplate {
		public string m_orderId;
		public string m_packageName;
		public string m_SKU;
		public string m_developerPayload;
		public string m_signature;
		public string m_token;
		public GooglePurchaseState me_state;

		/// <summary>
		/// Maps 0, 1 and 2 to purchased, canceled and refunded. Any other number leaves me_state
		/// unchanged, and text that is not a number makes Convert throw FormatException.
		/// </summary>
		public void SetState(string _code) {

			int result = System.Convert.ToInt32 (_code);
				
			if(result == 0) {

				this.me_state = GooglePurchaseState.PURCHASED;

			} else if(result == 1) {

				this.me_state = GooglePurchaseState.CANCELED;

			} else if(result == 2) {

				this.me_state = GooglePurchaseState.REFUNDED;

			}
		}
	}

}
