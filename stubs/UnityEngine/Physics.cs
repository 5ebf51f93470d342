// Stand-in for the Unity engine: the orthographic camera of an 800×480 pixel screen, (0,0) at the
// bottom left, orthographic size 1 (240 pixels a world unit), looking along z; rays from it against
// box colliders.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		internal const float c_width = 800, c_height = 480, c_size = 1;

		public static Camera main {
			get {
				foreach (GameObject _object in Player.s_objects) {
					if (_object.activeInHierarchy && _object.tag == "MainCamera") { return _object.GetComponent<Camera>(); }
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 _world = ScreenToWorldPoint(position);
			return new Ray { m_origin = new Vector3(_world.x, _world.y, transform.position.z) };
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 _camera = transform.position;
			float _unit = 2 * c_size / c_height;
			return new Vector3(_camera.x + (position.x - c_width / 2) * _unit, _camera.y + (position.y - c_height / 2) * _unit, _camera.z + position.z);
		}
	}

	// a ray of the camera: from its origin along z
	public struct Ray {
		internal Vector3 m_origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics {
		// the nearest enabled box of an active object that the ray crosses within the distance
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float _nearest = maxDistance;
			foreach (GameObject _object in Player.s_objects) {
				BoxCollider _box = _object.GetComponent<BoxCollider>();
				if (_box == null || !_box.enabled || !_object.activeInHierarchy) { continue; }
				Vector3 _local = _object.transform.InverseTransformPoint(ray.m_origin);
				float _distance = _object.transform.TransformPoint(new Vector3(_box.center.x, _box.center.y, _box.center.z - _box.size.z / 2)).z - ray.m_origin.z;
				if (Math.Abs(_local.x - _box.center.x) > _box.size.x / 2 || Math.Abs(_local.y - _box.center.y) > _box.size.y / 2) { continue; }
				if (_distance < 0 || _distance > _nearest || hitInfo.collider != null && _distance == _nearest) { continue; }
				_nearest = _distance;
				hitInfo.collider = _box;
			}
			return hitInfo.collider != null;
		}
	}
}
