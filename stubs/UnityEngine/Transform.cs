// Stand-in for Unity's Transform: position, rotation and scale in a parent hierarchy. A child asked
// for by index or by name is made the first time it is asked for, unless one of that name existed
// and was destroyed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentValue;
        internal readonly List<Transform> children = new List<Transform>();
        readonly HashSet<string> madeChildren = new HashSet<string>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                var worldPosition = position;
                var worldRotation = rotation;
                if (parentValue != null)
                {
                    parentValue.children.Remove(this);
                }
                parentValue = value;
                if (value != null)
                {
                    value.children.Add(this);
                    value.madeChildren.Add(name);
                }
                // Only the world position and rotation are kept across the change of parent, while
                // the world scale follows the new parent's scale. Unity's parent setter also keeps
                // the world scale.
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root
        {
            get { return parentValue == null ? this : parentValue.root; }
        }

        public Vector3 lossyScale
        {
            get
            {
                var s = localScale;
                return parentValue == null ? s : Mul(parentValue.lossyScale, s);
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
            set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
            set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
        }

        public int childCount
        {
            get { return Live().Count; }
        }

        public int GetChildCount()
        {
            return childCount;
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Mul(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var local = Quaternion.Inverse(rotation) * (point - position);
            var s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }

        public void Translate(Vector3 translation)
        {
            Translate(translation, Space.Self);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(float x, float y, float z)
        {
            localRotation = localRotation * Quaternion.Euler(x, y, z);
        }

        public Transform GetChild(int index)
        {
            var live = Live();
            // Unity throws for an index past the last child. Here missing children are made, named
            // after this transform and their index (for example "Arm_2"), until the index exists.
            while (live.Count <= index)
            {
                MakeChild(name + "_" + live.Count);
                live = Live();
            }
            return live[index];
        }

        public Transform Find(string childName)
        {
            foreach (var c in Live())
            {
                if (c.name == childName)
                {
                    return c;
                }
            }
            // Unity's Find gives null for any missing child. This stub gives null only for a name
            // that was made or parented here before, and otherwise makes a new child of that name.
            if (madeChildren.Contains(childName))
            {
                return null;
            }
            return MakeChild(childName);
        }

        public Transform FindChild(string childName)
        {
            return Find(childName);
        }

        internal Transform MakeChild(string childName)
        {
            var adding = Engine.addingToScene;
            Engine.addingToScene = owner.inScene;
            var child = new GameObject(childName);
            Engine.addingToScene = adding;
            child.transform.parentValue = this;
            children.Add(child.transform);
            madeChildren.Add(childName);
            return child.transform;
        }

        internal List<Transform> Live()
        {
            return children.Where(c => !c.owner.destroyed).ToList();
        }

        static Vector3 Mul(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        }
    }
}
