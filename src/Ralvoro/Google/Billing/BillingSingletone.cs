/*
 * Gives billing components a lazily created single instance per type T, reusing one found in the
 * scene or else creating a new GameObject named after the type.
 */
using UnityEngine;

namespace Ralvoro.Google.Billing { 
	public abstract class BillingSingletone<T> : BillingEventDispatcher
		where T : MonoBehaviour
	{
		private static T m_instance;
		
		public static T instance {
			get {
				// Unity's overloaded == null is also true for a destroyed object, so a destroyed
				// instance is found again or recreated here.
				if (m_instance == null) {
					m_instance = (FindObjectOfType (typeof(T)) as T);
					if (m_instance == null)
					{
						m_instance  = new GameObject().AddComponent<T>();
						m_instance.gameObject.name = m_instance.GetType().Name;
					}

				}
				return m_instance;
			}
		}

		/// <summary>
		/// True when no instance is cached yet or the cached one was destroyed.
		/// </summary>
		public static bool IsDestroyed {
			get { if(m_instance == null)
				{
					return true;
				}
				return false;
			}
		}

		protected BillingSingletone ()
		{
		
		}
	}

}
