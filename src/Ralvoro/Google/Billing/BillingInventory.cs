using System.Collections.Generic;

namespace Ralvoro.Google.Billing {

	/// <summary>
	/// The store's products and the user's purchases, filled by BillingListener.
	/// </summary>
	public class BillingInventory {
		public List<GoogleProductTemplate>  ml_products  = new List<GoogleProductTemplate>();
		public List<GooglePurchaseTemplate> ml_purchases = new List<GooglePurchaseTemplate>();

		/// <summary>
		/// Only a purchase in the PURCHASED state counts.
		/// </summary>
		public bool IsProductPurchased(string _SKU) {
			return ml_purchases.Exists(p => p.m_SKU == _SKU && p.me_state == GooglePurchaseState.PURCHASED);
		}
	}
}
