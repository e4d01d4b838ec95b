// Plain stand-in for the Unity engine: the transform's hierarchy and rotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        #region Public variables

        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        #endregion

        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Transform parent
        {
            get { return _parent; }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        /// <summary>
        /// Setting it turns the transform to look that way with its up kept to the world's.
        /// </summary>
        public Vector3 forward
        {
            get { return rotation * new Vector3(0f, 0f, 1f); }
            set
            {
                double pitch = -Math.Atan2(value.y, Math.Sqrt(value.x * value.x + value.z * value.z));
                double yaw = Math.Atan2(value.x, value.z);
                rotation = Quaternion.Euler((float)pitch * Mathf.Rad2Deg, (float)yaw * Mathf.Rad2Deg, 0f);
            }
        }

        /// <summary>
        /// Unity's SetParent keeps the world rotation by changing the local one, but this stub
        /// leaves localRotation as it is, so the world rotation changes with the new parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            _parent?._children.Add(this);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self)
            {
                localRotation = localRotation * turn;
            }
            else
            {
                rotation = turn * rotation;
            }
        }
    }
}
