// Stand-in for the Unity engine: objects, game objects and their components, and the behaviours that
// the player loop (Player.cs) wakes, starts and updates.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject can be cloned here: any other Object fails the cast, while Unity also
		/// clones a component together with its object.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Player.Clone((GameObject)original, position, rotation);
		}

		/// <summary>
		/// Destroys at once and takes only a GameObject; Unity waits until the current update loop
		/// ends and also destroys single components.
		/// </summary>
		public static void DestroyObject(Object obj) {
			Player.Destroy((GameObject)obj);
		}

		public static Object FindObjectOfType(Type type) {
			return Player.Find(type);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform = new Transform();
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool m_isAsset;
		internal bool m_destroyed;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			Attach(transform);
			Player.s_objects.Add(this);
		}

		internal bool activeInHierarchy {
			get { return m_activeSelf && !m_isAsset && !isDestroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool isDestroyed {
			get { return m_destroyed || transform.parent != null && transform.parent.gameObject.isDestroyed; }
		}

		public void SetActive(bool value) {
			m_activeSelf = value;
			if (value) { Player.Awaken(); } else { Player.StopInactive(); }
		}

		public T AddComponent<T>() where T : Component {
			T _component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(_component);
			Player.Awaken();
			return _component;
		}

		public T GetComponent<T>() {
			foreach (Component _component in m_components) {
				if (_component is T) { return (T)(object)_component; }
			}
			return default(T);
		}

		internal void Attach(Component _component) {
			_component.m_gameObject = this;
			_component.name = name;
			m_components.Add(_component);
			if (_component is MonoBehaviour) { Player.s_behaviours.Add((MonoBehaviour)_component); }
		}
	}

	public class Component : Object {
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }

		public T GetComponent<T>() {
			return m_gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag) {
			return m_gameObject.tag == tag;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		internal bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_awoken;
		internal bool m_started;

		public void StartCoroutine(string methodName) {
			Player.StartRoutine(this, methodName);
		}

		public void StopCoroutine(string methodName) {
			Player.StopRoutine(this, methodName);
		}

		public void Invoke(string methodName, float time) {
			Player.Schedule(this, methodName, time);
		}

		public static void print(object message) {
			Player.Log("print " + message);
		}
	}
}
