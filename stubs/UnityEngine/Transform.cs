// Stand-in for the game engine: transforms through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => localScl; set => localScl = value; }

        /// <summary>
        /// Multiplies the local scales down the chain axis by axis. Unity derives lossyScale from
        /// the world matrix, so the two differ once a rotated object sits under a non-uniformly
        /// scaled parent.
        /// </summary>
        internal Vector3 lossyScale => parentT is null ? localScl : Vector3.Scale(parentT.lossyScale, localScl);

        /// <summary>World position: parent.position + parent.rotation * (parent's lossy scale * local).</summary>
        public Vector3 position
        {
            get => parentT is null ? localPos : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPos);
            set => localPos = parentT is null ? value
                : Vector3.Unscale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentT is null ? localRot : parentT.rotation * localRot;
            set => localRot = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Transform parent { get => parentT; set => SetParent(value); }

        /// <summary>Moves under p (null: the scene root) keeping the world position and rotation.</summary>
        public void SetParent(Transform p)
        {
            if (p is not null && p.destroyed) p = null;
            if (ReferenceEquals(p, parentT) || destroyed) return;
            for (Transform t = p; t is not null; t = t.parentT)
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make " + name + " a child of itself or of its own children.");
                    return;
                }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            bool wasActive = go.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = null;
            if (p is not null) AttachTo(p);
            position = worldPos;
            rotation = worldRot;
            Engine.ActivationChanged(go, wasActive);
        }

        internal void AttachTo(Transform p)
        {
            parentT = p;
            p.children.Add(this);
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count)
                throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        // Enumerates a snapshot, so reparenting children inside the loop is safe.
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        /// <summary>Self: moves by the world rotation applied to v. World: moves by v.</summary>
        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform() { }

        /// <summary>The local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            // Unity measures anchoredPosition from the anchor reference point, so in general it
            // differs from the local x and y that this stub returns.
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
