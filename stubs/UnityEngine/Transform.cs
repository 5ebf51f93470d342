// Stand-in for the Unity engine: a transform's position, rotation about z and scale, local to its
// parent; world positions follow the parent's position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		internal float m_angle;
		private Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Transform parent {
			get { return m_parent; }
			// Setting the parent keeps localPosition, so the world position moves with the new
			// parent; Unity's parent setter keeps the world position instead.
			set {
				if (m_parent != null) { m_parent.m_children.Remove(this); }
				m_parent = value;
				if (value != null) { value.m_children.Add(this); }
			}
		}

		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return new Quaternion { m_z = m_angle + (m_parent == null ? 0 : m_parent.rotation.m_z) }; }
			set { m_angle = value.m_z - (m_parent == null ? 0 : m_parent.rotation.m_z); }
		}

		internal Vector3 TransformPoint(Vector3 _point) {
			double _radians = m_angle * Math.PI / 180;
			float _cos = (float)Math.Cos(_radians), _sin = (float)Math.Sin(_radians);
			float _x = _point.x * localScale.x, _y = _point.y * localScale.y;
			Vector3 _world = new Vector3(localPosition.x + _cos * _x - _sin * _y, localPosition.y + _sin * _x + _cos * _y, localPosition.z + _point.z * localScale.z);
			return m_parent == null ? _world : m_parent.TransformPoint(_world);
		}

		internal Vector3 InverseTransformPoint(Vector3 _point) {
			if (m_parent != null) { _point = m_parent.InverseTransformPoint(_point); }
			double _radians = m_angle * Math.PI / 180;
			float _cos = (float)Math.Cos(_radians), _sin = (float)Math.Sin(_radians);
			float _x = _point.x - localPosition.x, _y = _point.y - localPosition.y;
			return new Vector3((_cos * _x + _sin * _y) / localScale.x, (-_sin * _x + _cos * _y) / localScale.y, (_point.z - localPosition.z) / localScale.z);
		}
	}
}
