// Stand-in for the Unity engine: Transform, the object tree with positions, scales and rotations.
// Positions compose through the parents' positions and scales; rotations are kept but do not turn
// the children's positions. Not Unity's code; written from the scripts' calls.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's parent and child tree, but the world position is the parent's world position
    /// plus the local position scaled by the parent's scale, never turned by the parent's rotation
    /// as Unity does.
    /// </summary>
    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        // Children that were destroyed: a later Find of their name does not make them again.
        internal HashSet<string> removed = new HashSet<string>();
        private Vector3 local = Vector3.zero;
        private Vector3 scale = Vector3.one;
        private Quaternion localRot = Quaternion.identity;

        internal override void Copied()
        {
            children = new List<Transform>();
            removed = new HashSet<string>(removed);
        }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null)
                    return local;
                return parentTransform.position + Vector3.Scale(parentTransform.lossyScale, local);
            }
            set
            {
                if (parentTransform == null)
                {
                    local = value;
                    return;
                }
                Vector3 s = parentTransform.lossyScale;
                Vector3 d = value - parentTransform.position;
                local = new Vector3(Divide(d.x, s.x), Divide(d.y, s.y), Divide(d.z, s.z));
            }
        }

        private static float Divide(float a, float b)
        {
            return b == 0 ? 0 : a / b;
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = world;
            }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public int GetChildCount()
        {
            return children.Count;
        }

        // A blank object that a scene would give children gets blank ones, named by index.
        public Transform GetChild(int index)
        {
            // An index past the last child of a blank object makes blank children up to it, where
            // Unity's GetChild throws for an index out of range.
            for (int i = children.Count; i <= index && gameObject.blank; i++)
                Host.BlankChild(this, i.ToString());
            return children[index];
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToArray())
                child.parent = null;
        }

        internal Transform FindExisting(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                if (next == null)
                    return null;
                t = next;
            }
            return t;
        }

        /// <summary>
        /// A path with no matching child gives a new blank child here, where Unity's Find gives
        /// null.
        /// </summary>
        public Transform Find(string name)
        {
            Transform found = FindExisting(name);
            return found != null ? found : Host.BlankChild(this, name);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            rotation = Quaternion.Euler(new Vector3(pitch, yaw, 0));
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.World ? translation : rotation * translation);
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z), Space.Self);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Translate(new Vector3(x, y, z), relativeTo);
        }

        public void Rotate(Vector3 eulerAngles)
        {
            Rotate(eulerAngles, Space.Self);
        }

        public void Rotate(Vector3 eulerAngles, Space relativeTo)
        {
            if (relativeTo == Space.World)
                rotation = Quaternion.Euler(eulerAngles) * rotation;
            else
                localRot = localRot * Quaternion.Euler(eulerAngles);
        }
    }
}
