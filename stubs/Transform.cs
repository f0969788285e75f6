// Stand-in for the engine's API: Transform, without hierarchy maths (position is kept as set,
// rotation is the local rotation). It is not the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform parentTransform;
        /// <summary>HOST: the transforms parented to this one.</summary>
        public List<Transform> children = new List<Transform>();

        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if ((object)parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if ((object)value != null)
                {
                    value.children.Add(this);
                }
            }
        }

        /// <summary>
        /// Here localRotation and localEulerAngles use the same field as rotation, and position is
        /// stored as set, whereas Unity derives world values through the parent chain.
        /// </summary>
        public Quaternion localRotation
        {
            get { return rotation; }
            set { rotation = value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position += relativeTo == Space.Self ? rotation * translation : translation;
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d == Vector3.zero)
            {
                return;
            }
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            rotation = Quaternion.Euler(pitch, yaw, 0);
        }
    }
}
