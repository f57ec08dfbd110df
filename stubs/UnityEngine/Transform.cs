// Stand-in for the Unity engine (UnityEngine): Transform, with parent, local and world values.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		private Transform parentTransform;

		private Vector3 localEuler;

		public Vector3 localPosition;

		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// As in Unity, a new parent keeps the object's world position.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Only the world position is kept here. Unity's SetParent with worldPositionStays true
		/// also keeps the world rotation and scale, which this stub leaves as local values under
		/// the new parent.
		/// </summary>
		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = value;
			if (value != null)
			{
				value.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = world;
			}
		}

		// Read back in [0, 360), as Unity does.
		public Vector3 localEulerAngles
		{
			get { return localEuler; }
			set { localEuler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public Quaternion localRotation
		{
			get { return Quaternion.Euler(localEuler); }
			set { localEulerAngles = value.eulerAngles; }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		// Under parents that are not turned, world angles are the local ones as they were given.
		public Vector3 eulerAngles
		{
			get { return parentTurned ? rotation.eulerAngles : localEulerAngles; }
			set
			{
				if (parentTurned)
				{
					rotation = Quaternion.Euler(value);
				}
				else
				{
					localEulerAngles = value;
				}
			}
		}

		private bool parentTurned
		{
			get { return parent != null && (parent.parentTurned || parent.localEuler.x != 0f || parent.localEuler.y != 0f || parent.localEuler.z != 0f); }
		}

		private Vector3 lossyScale
		{
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				if (parent == null)
				{
					localPosition = value;
					return;
				}
				Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
				Vector3 scale = parent.lossyScale;
				localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
			}
		}

		internal static float Wrap(float angle)
		{
			angle = angle % 360f + (angle < 0f ? 360f : 0f);
			return angle >= 360f ? angle - 360f : angle;
		}
	}
}
