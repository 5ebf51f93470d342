namespace Ralvoro.Google.Billing {

	/// <summary>
	/// An event of BillingEventDispatcher: its id or its name, and its data (null when sent without).
	/// </summary>
	public class CEvent {
		public int    m_id;
		public string m_name;
		public object m_data;

		public CEvent(int _id, string _name, object _data) {
			m_id   = _id;
			m_name = _name;
			m_data = _data;
		}
	}
}
