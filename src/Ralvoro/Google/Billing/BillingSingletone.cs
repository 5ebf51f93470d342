using UnityEngine;

namespace Ralvoro.Google.Billing { 
	/// <summary>
	/// Lazily resolves one shared component of type T. It reuses a scene instance if one exists,
	/// otherwise it creates a new GameObject named after the type.
	/// </summary>
	public abstract class BillingSingletone<T> : BillingEventDispatcher
		where T : MonoBehaviour
	{
		private static T m_instance;
		
		public static T instance {
			get {
				if (BillingSingletone<T>.m_instance == null) {
					BillingSingletone<T>.m_instance = (FindObjectOfType (typeof(T)) as T);
					if (BillingSingletone<T>.m_instance == null)
					{
						BillingSingletone<T>.m_instance  = new GameObject().AddComponent<T>();
						BillingSingletone<T>.m_instance.gameObject.name = BillingSingletone<T>.m_instance.GetType().Name;
					}

				}
				return BillingSingletone<T>.m_instance;
			}
		}

		/// <summary>
		/// Also true before the first access to instance. Unity's null check also reports a
		/// destroyed component as null.
		/// </summary>
		public static bool IsDestroyed {
			get { if(BillingSingletone<T>.m_instance == null)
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
