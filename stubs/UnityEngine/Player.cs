// Stand-in for the Unity engine: the player loop of one scene. A host builds the scene, loads it and
// steps frames of a fixed length; each frame delivers the messages Android's Java side sent, starts
// and updates the active behaviours, then resumes the coroutines and invokes that are due. It also
// clones prefabs and keeps the log of what a phone would show or play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		public const float c_frameTime = 0.02f;

		public static readonly List<string> s_log = new List<string>();
		public static Action<string> s_onLog;
		public static bool s_quit;

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		private static readonly List<Routine> s_routines = new List<Routine>();
		private static readonly Queue<Action> s_messages = new Queue<Action>();
		private static double s_time;
		private static bool s_loaded;

		// a coroutine, or an invoke when it has no steps
		private class Routine {
			public MonoBehaviour m_owner;
			public string m_name;
			public IEnumerator m_steps;
			public double m_due;
		}

		/// <summary>
		/// Starts an empty world: the objects of the last one are gone and the progress file is read again.
		/// </summary>
		public static void Reset() {
			foreach (GameObject _object in s_objects) { _object.m_destroyed = true; }
			s_objects.Clear();
			s_behaviours.Clear();
			s_routines.Clear();
			s_messages.Clear();
			s_log.Clear();
			s_time = 0;
			s_loaded = false;
			s_quit = false;
			PlayerPrefs.Load();
		}

		/// <summary>
		/// Keeps a built object out of the running scene as an asset that Instantiate clones.
		/// </summary>
		public static void Prefab(GameObject _object) {
			_object.m_isAsset = true;
		}

		/// <summary>
		/// Loads the built scene: Awake runs on every active object.
		/// </summary>
		public static void Load() {
			s_loaded = true;
			Awaken();
		}

		public static void Step(bool _escape = false, params Touch[] _touches) {
			Input.Set(_escape, _touches);
			Time.deltaTime = c_frameTime;
			s_time += c_frameTime;
			while (s_messages.Count > 0) { s_messages.Dequeue()(); }
			foreach (MonoBehaviour _behaviour in s_behaviours.ToArray()) {
				if (!_behaviour.m_started && _behaviour.isActiveAndEnabled) {
					_behaviour.m_started = true;
					Call(_behaviour, "Start");
				}
			}
			foreach (MonoBehaviour _behaviour in s_behaviours.ToArray()) {
				if (_behaviour.m_started && _behaviour.isActiveAndEnabled) { Call(_behaviour, "Update"); }
			}
			foreach (Routine _routine in s_routines.ToArray()) {
				if (s_routines.Contains(_routine) && _routine.m_due <= s_time + 1e-6) { Resume(_routine); }
			}
		}

		/// <summary>
		/// Each active object that shows a sprite: name, position, rotation about z, scale and sprite.
		/// </summary>
		public static List<string> Look() {
			List<string> _lines = new List<string>();
			foreach (GameObject _object in s_objects) {
				SpriteRenderer _renderer = _object.GetComponent<SpriteRenderer>();
				if (!_object.activeInHierarchy || _renderer == null || _renderer.sprite == null) { continue; }
				Transform _transform = _object.transform;
				_lines.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.00}, {2:0.00}) rot {3:0} scale {4:0.00} {5}",
					_object.name, _transform.position.x, _transform.position.y, (_transform.rotation.m_z % 360 + 360) % 360,
					_transform.localScale.x, _renderer.sprite.name));
			}
			return _lines;
		}

		internal static void Log(string _line) {
			s_log.Add(_line);
			if (s_onLog != null) { s_onLog(_line); }
		}

		internal static void Awaken() {
			if (!s_loaded) { return; }
			foreach (MonoBehaviour _behaviour in s_behaviours.ToArray()) {
				if (!_behaviour.m_awoken && _behaviour.gameObject.activeInHierarchy) {
					_behaviour.m_awoken = true;
					Call(_behaviour, "Awake");
				}
			}
		}

		// calls a method of a script by name, as Unity does, whether it is public or not
		internal static object Call(object _target, string _method, params object[] _args) {
			for (Type _type = _target.GetType(); _type != null; _type = _type.BaseType) {
				foreach (MethodInfo _info in _type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (_info.Name != _method || _info.GetParameters().Length != _args.Length) { continue; }
					try {
						return _info.Invoke(_target, _args);
					} catch (TargetInvocationException e) {
						Log("exception " + e.InnerException);
						return null;
					}
				}
			}
			return null;
		}

		internal static void StartRoutine(MonoBehaviour _owner, string _name) {
			Routine _routine = new Routine { m_owner = _owner, m_name = _name, m_steps = Call(_owner, _name) as IEnumerator };
			if (_routine.m_steps == null) { return; }
			s_routines.Add(_routine);
			Resume(_routine);
		}

		internal static void StopRoutine(MonoBehaviour _owner, string _name) {
			s_routines.RemoveAll(r => r.m_steps != null && r.m_owner == _owner && r.m_name == _name);
		}

		internal static void Schedule(MonoBehaviour _owner, string _name, float _delay) {
			s_routines.Add(new Routine { m_owner = _owner, m_name = _name, m_due = s_time + _delay });
		}

		// coroutines end when their object is no longer active
		internal static void StopInactive() {
			s_routines.RemoveAll(r => r.m_steps != null && !r.m_owner.gameObject.activeInHierarchy);
		}

		private static void Resume(Routine _routine) {
			if (_routine.m_steps == null) {
				s_routines.Remove(_routine);
				Call(_routine.m_owner, _routine.m_name);
				return;
			}
			bool _more = false;
			try {
				_more = _routine.m_steps.MoveNext();
			} catch (Exception e) {
				Log("exception " + e);
			}
			if (!_more) {
				s_routines.Remove(_routine);
				return;
			}
			WaitForSeconds _wait = _routine.m_steps.Current as WaitForSeconds;
			_routine.m_due = s_time + (_wait == null ? c_frameTime : _wait.m_seconds);
		}

		internal static void Destroy(GameObject _object) {
			_object.m_destroyed = true;
			s_objects.RemoveAll(o => o.isDestroyed);
			s_behaviours.RemoveAll(b => b.gameObject.isDestroyed);
			StopInactive();
			_object.transform.parent = null;
		}

		internal static Component Find(Type _type) {
			foreach (GameObject _object in s_objects) {
				if (!_object.activeInHierarchy) { continue; }
				foreach (Component _component in _object.m_components) {
					if (_type.IsInstanceOfType(_component)) { return _component; }
				}
			}
			return null;
		}

		// Android's UnitySendMessage: delivered to the named object at the next frame
		internal static void SendMessage(string _object, string _method, string _message) {
			s_messages.Enqueue(delegate {
				Log("unity " + _object + "." + _method + "(" + _message + ")");
				GameObject _target = s_objects.Find(o => o.name == _object && o.activeInHierarchy);
				if (_target == null) { return; }
				foreach (Component _component in _target.m_components.ToArray()) {
					if (_component is MonoBehaviour) { Call(_component, _method, _message); }
				}
			});
		}

		// Instantiate: the whole hierarchy, public fields copied, references into it pointing to the clone's parts
		internal static GameObject Clone(GameObject _original, Vector3 _position, Quaternion _rotation) {
			Dictionary<object, object> _parts = new Dictionary<object, object>();
			GameObject _clone = Copy(_original, null, _parts);
			_clone.name = _original.name + "(Clone)";
			_clone.transform.localPosition = _position;
			_clone.transform.rotation = _rotation;
			foreach (KeyValuePair<object, object> _part in _parts) {
				if (_part.Key is Component && !(_part.Key is Transform)) { CopyFields(_part.Key, _part.Value, _parts); }
			}
			Awaken();
			return _clone;
		}

		private static GameObject Copy(GameObject _source, Transform _parent, Dictionary<object, object> _parts) {
			GameObject _copy = new GameObject(_source.name) { tag = _source.tag, m_activeSelf = _source.m_activeSelf };
			_parts[_source] = _copy;
			_parts[_source.transform] = _copy.transform;
			_copy.transform.parent = _parent;
			_copy.transform.localPosition = _source.transform.localPosition;
			_copy.transform.localScale = _source.transform.localScale;
			_copy.transform.m_angle = _source.transform.m_angle;
			foreach (Component _component in _source.m_components) {
				if (_component is Transform) { continue; }
				Component _part = (Component)Activator.CreateInstance(_component.GetType(), true);
				_copy.Attach(_part);
				_parts[_component] = _part;
			}
			foreach (Transform _child in _source.transform.m_children) { Copy(_child.gameObject, _copy.transform, _parts); }
			return _copy;
		}

		private static void CopyFields(object _source, object _copy, Dictionary<object, object> _parts) {
			for (Type _type = _source.GetType(); _type != typeof(Component); _type = _type.BaseType) {
				foreach (FieldInfo _field in _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
					object _value = _field.GetValue(_source);
					IList _list = _value as IList;
					if (_list != null) {
						IList _copyList = (IList)Activator.CreateInstance(_value.GetType());
						foreach (object _item in _list) { _copyList.Add(Part(_item, _parts)); }
						_value = _copyList;
					}
					_field.SetValue(_copy, Part(_value, _parts));
				}
			}
		}

		private static object Part(object _value, Dictionary<object, object> _parts) {
			object _part;
			return _value != null && _parts.TryGetValue(_value, out _part) ? _part : _value;
		}
	}
}
