/*
 * Keeps billing listeners and calls them when an event is sent. Every add and remove overload goes
 * to f_Add or f_Remove. Every dispatch overload ends in f_Dispatch with a new CEvent, whose id is
 * 0 when the event is sent by name. dispatch is a second name for dispatchEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ralvoro.Google.Billing {

	/// <summary>
	/// Listeners are kept under the event's name or under its id; the name "5" and the id 5 are two events.
	/// </summary>
	public class BillingEventDispatcher : MonoBehaviour, BillingIDispatcher {

		/// <summary>
		/// Keys are object, so a boxed int and a string never compare equal.
		/// </summary>
		private Dictionary<object, List<System.Delegate>> ml_listeners = new Dictionary<object, List<System.Delegate>>();

		public void addEventListener(string eventName, EventHandlerFunction handler) { f_Add(eventName, handler); }

		public void addEventListener(int eventID, EventHandlerFunction handler) { f_Add(eventID, handler); }

		public void addEventListener(string eventName, DataEventHandlerFunction handler) { f_Add(eventName, handler); }

		public void addEventListener(int eventID, DataEventHandlerFunction handler) { f_Add(eventID, handler); }

		public void removeEventListener(string eventName, EventHandlerFunction handler) { f_Remove(eventName, handler); }

		public void removeEventListener(int eventID, EventHandlerFunction handler) { f_Remove(eventID, handler); }

		public void removeEventListener(string eventName, DataEventHandlerFunction handler) { f_Remove(eventName, handler); }

		public void removeEventListener(int eventID, DataEventHandlerFunction handler) { f_Remove(eventID, handler); }

		public void dispatchEvent(int eventID) { dispatchEvent(eventID, null); }

		public void dispatchEvent(int eventID, object data) { f_Dispatch(eventID, new CEvent(eventID, null, data)); }

		public void dispatchEvent(string eventName) { dispatchEvent(eventName, null); }

		public void dispatchEvent(string eventName, object data) { f_Dispatch(eventName, new CEvent(0, eventName, data)); }

		public void dispatch(int eventID) { dispatchEvent(eventID); }

		public void dispatch(int eventID, object data) { dispatchEvent(eventID, data); }

		public void dispatch(string eventName) { dispatchEvent(eventName); }

		public void dispatch(string eventName, object data) { dispatchEvent(eventName, data); }

		public void clearEvents() { ml_listeners.Clear(); }

		private void f_Add(object _key, System.Delegate _handler) {
			// Nothing is checked for duplicates: a handler added twice is kept twice and runs
			// twice.
			if (!ml_listeners.ContainsKey(_key)) { ml_listeners[_key] = new List<System.Delegate>(); }
			ml_listeners[_key].Add(_handler);
		}

		private void f_Remove(object _key, System.Delegate _handler) {
			// List.Remove takes out only the first equal delegate. An unknown key is ignored, and
			// a list left empty stays in the dictionary.
			if (ml_listeners.ContainsKey(_key)) { ml_listeners[_key].Remove(_handler); }
		}

		// a handler may add or remove listeners while the event is sent
		private void f_Dispatch(object _key, CEvent _event) {
			if (!ml_listeners.ContainsKey(_key)) { return; }
			// ToArray copies the list first, so a listener added during this dispatch only runs on
			// the next one. Handlers without a data parameter are called with no arguments.
			foreach (System.Delegate _handler in ml_listeners[_key].ToArray()) {
				if (_handler is DataEventHandlerFunction) { ((DataEventHandlerFunction)_handler)(_event); }
				else                                      { ((EventHandlerFunction)_handler)(); }
			}
		}
	}
}
