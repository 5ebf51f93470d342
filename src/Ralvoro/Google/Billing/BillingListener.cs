/*
 * Turns the store's answers into inventory changes and events. Each On method splits its text with
 * f_Records and builds a BillingResult from the first record with f_Result. On success it updates
 * state: a connection sets Billing.s_isInited and asks for product details, the product and
 * purchase lists are replaced, a finished purchase is added, and a consumed SKU is removed.
 * Finished and consumed purchases are also passed to ManagerGoogle. The event is dispatched in
 * every case.
 */
namespace Ralvoro.Google.Billing {

	/// <summary>
	/// Receives the store's answers on the object named "BillingListener". Each answer is records split by
	/// BillingSend.DATA_EOF, their fields split by BillingSend.DATA_SPLITTER; the first record is
	/// "code|message", a purchase record is "orderId|packageName|SKU|developerPayload|signature|token|state",
	/// a product record "SKU|price|title|description|priceAmountMicros|priceCurrencyCode". Each answer is
	/// dispatched as a BaseEvent with its BillingResult; a failure changes nothing else.
	/// </summary>
	public class BillingListener : BillingSingletone<BillingListener> {

		private BillingInventory m_inventory = new BillingInventory();

		public BillingInventory s_inventory { get{ return m_inventory; } }

		public void purchase(string _SKU) {
			BillingSend.purchase(_SKU);
		}

		public void OnBillingConnected(string _data) {
			// A connection answer carries no purchase, so null is passed.
			BillingResult _result = f_Result(f_Records(_data), null);
			if (_result.s_isSuccess) {
				Billing.s_isInited = true;
				BillingSend.retrieveProducDetails();
			}
			dispatch(BaseEvent.INITIALIZED, _result);
		}

		public void OnProducDetailsRetrieved(string _data) {
			string[][] _records = f_Records(_data);
			BillingResult _result = f_Result(_records, null);
			if (_result.s_isSuccess) {
				m_inventory.ml_products.Clear();
				// Starts at 1 to skip the code|message record. A product record with fewer than
				// six fields throws IndexOutOfRangeException.
				for (int i = 1; i < _records.Length; i++) {
					GoogleProductTemplate _product = new GoogleProductTemplate();
					_product.m_SKU               = _records[i][0];
					_product.m_price             = _records[i][1];
					_product.m_title             = _records[i][2];
					_product.m_description       = _records[i][3];
					_product.m_priceAmountMicros = _records[i][4];
					_product.m_priceCurrencyCode = _records[i][5];
					m_inventory.ml_products.Add(_product);
				}
			}
			dispatch(BaseEvent.LOADED, _result);
		}

		// покупки, сделанные раньше
		public void OnPurchasesRetrieved(string _data) {
			string[][] _records = f_Records(_data);
			BillingResult _result = f_Result(_records, null);
			if (_result.s_isSuccess) {
				m_inventory.ml_purchases.Clear();
				for (int i = 1; i < _records.Length; i++) {
					m_inventory.ml_purchases.Add(f_Purchase(_records[i]));
				}
			}
			dispatch(BaseEvent.READY, _result);
		}

		public void OnPurchaseFinished(string _data) {
			string[][] _records = f_Records(_data);
			// A purchase is parsed only when a second record exists. A one-record answer such as
			// "1|Payment not made" leaves the result's purchase null.
			BillingResult _result = f_Result(_records, _records.Length > 1 ? f_Purchase(_records[1]) : null);
			if (_result.s_isSuccess) {
				m_inventory.ml_purchases.Add(_result.purchase);
				ManagerGoogle.f_OnPurchase(_result.purchase);
			}
			dispatch(BaseEvent.COMPLETE, _result);
		}

		public void OnConsumeFinished(string _data) {
			string[][] _records = f_Records(_data);
			BillingResult _result = f_Result(_records, _records.Length > 1 ? f_Purchase(_records[1]) : null);
			if (_result.s_isSuccess) {
				// Removes every stored purchase with that SKU, not only the consumed order.
				m_inventory.ml_purchases.RemoveAll(p => p.m_SKU == _result.purchase.m_SKU);
				ManagerGoogle.f_OnConsume(_result.purchase);
			}
			dispatch(BaseEvent.CHANGED, _result);
		}

		private static string[][] f_Records(string _data) {
			// Separators are kept as they are, not trimmed: "0|OK", then DATA_EOF, then a purchase
			// gives two records, and text without DATA_EOF gives one record.
			string[] _lines = _data.Split(new string[] { BillingSend.DATA_EOF }, System.StringSplitOptions.None);
			string[][] _records = new string[_lines.Length][];
			for (int i = 0; i < _lines.Length; i++) {
				_records[i] = _lines[i].Split(new string[] { BillingSend.DATA_SPLITTER }, System.StringSplitOptions.None);
			}
			return _records;
		}

		private static BillingResult f_Result(string[][] _records, GooglePurchaseTemplate _purchase) {
			// Convert.ToInt32 throws FormatException on a code that is not a number. A first
			// record without DATA_SPLITTER has no message field and throws
			// IndexOutOfRangeException.
			return new BillingResult(System.Convert.ToInt32(_records[0][0]), _records[0][1], _purchase);
		}

		private static GooglePurchaseTemplate f_Purchase(string[] _fields) {
			GooglePurchaseTemplate _purchase = new GooglePurchaseTemplate();
			_purchase.m_orderId          = _fields[0];
			_purchase.m_packageName      = _fields[1];
			_purchase.m_SKU              = _fields[2];
			_purchase.m_developerPayload = _fields[3];
			_purchase.m_signature        = _fields[4];
			_purchase.m_token            = _fields[5];
			// The seventh field is the state as text, handed to SetState.
			_purchase.SetState(_fields[6]);
			return _purchase;
		}
	}
}
