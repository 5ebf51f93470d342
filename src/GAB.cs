/*
 * Sends analytics to the Java class named in M_CLASS through a new AndroidJavaClass on each call:
 * the start or end of a session, the main screen, events and transactions. GAB_Event turns its
 * enums into text with ToString before sending. GAB_Transaction carries every amount and the
 * currency as strings, so no number formatting happens here.
 */
using UnityEngine;

/// <summary>
/// Аналитика: сессия, экраны, события и покупки передаются Java-классу аналитики.
/// </summary>
public class GAB {

	private const string M_CLASS = "com.ralvoro.analytics.Analytics";

	public static void f_Track_Session(bool _isStart) {
		new AndroidJavaClass (M_CLASS).CallStatic ("trackSession", _isStart);
	}

	public static void f_Track_ScreenMain() {
		new AndroidJavaClass (M_CLASS).CallStatic ("trackScreen", "Main");
	}

	public static void f_Track_Event(GAB_Event _event) {
		// The float value is cast to long, which truncates toward zero: a value of 2.9 is sent as
		// 2, and -2.9 as -2.
		new AndroidJavaClass (M_CLASS).CallStatic ("trackEvent", _event.m_category, _event.m_action, _event.m_label, (long)_event.m_value);
	}

	public static void f_Track_Transaction(GAB_Transaction _transaction) {
		new AndroidJavaClass (M_CLASS).CallStatic ("trackTransaction", _transaction.m_id, _transaction.m_affiliation,
			_transaction.m_revenue, _transaction.m_tax, _transaction.m_shipping, _transaction.m_currency);
	}
}

public class GAB_Event {

	public enum Category { GoTo, Buy };
	public enum ActionGoTo { AssessSite, AssessGame, AssessGoogle };

	public string m_category;
	public string m_action;
	public string m_label;
	public float  m_value;

	/// <summary>
	/// Chains to the string constructor with the enum member's name, so ActionGoTo.AssessGame is
	/// stored as "AssessGame".
	/// </summary>
	public GAB_Event(Category _category, ActionGoTo _action, string _label, float _value) : this(_category, _action.ToString(), _label, _value) { }

	public GAB_Event(Category _category, string _action, string _label, float _value) {
		m_category = _category.ToString();
		m_action   = _action;
		m_label    = _label;
		m_value    = _value;
	}
}

/// <summary>
/// Суммы и валюта передаются строками, как их задаёт ManagerGoogle.f_OnPurchase.
/// </summary>
public class GAB_Transaction {

	public string m_id;
	public string m_affiliation;
	public string m_revenue;
	public string m_tax;
	public string m_shipping;
	public string m_currency;

	public GAB_Transaction(string _id, string _affiliation, string _revenue, string _tax, string _shipping, string _currency) {
		m_id          = _id;
		m_affiliation = _affiliation;
		m_revenue     = _revenue;
		m_tax         = _tax;
		m_shipping    = _shipping;
		m_currency    = _currency;
	}
}
