// Part of the engine stand-in (stubs/UnityEngine): Transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// GetChild: an index out of range throws the list's ArgumentOutOfRangeException in this stub,
    /// where Unity throws a UnityException for a child out of bounds.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 lp, ls = Vector3.one;
        Quaternion lr = Quaternion.identity;
        Transform par;
        internal readonly List<Transform> children = new List<Transform>();
        static int clock;
        int stamp;

        internal Transform()
        {
        }

        public Vector3 localPosition { get => lp; set { lp = value; stamp = ++clock; } }
        public Quaternion localRotation { get => lr; set { lr = value.normalized; stamp = ++clock; } }
        public Vector3 localScale { get => ls; set { ls = value; stamp = ++clock; } }

        // Grows whenever this transform or one of its parents changes.
        internal int WorldStamp => par == null ? stamp : Math.Max(stamp, par.WorldStamp);

        public Vector3 position
        {
            get => par == null ? lp : par.TransformPoint(lp);
            set => localPosition = par == null ? value : par.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => par == null ? lr : par.rotation * lr;
            set => localRotation = par == null ? value : Quaternion.Inverse(par.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the scales axis by axis and so ignores the parents' rotations, where Unity
        /// derives lossyScale from the world matrix; the two differ under a rotated, unevenly
        /// scaled parent.
        /// </summary>
        public Vector3 lossyScale => par == null ? ls : Vector3.Scale(par.lossyScale, ls);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;
        public Transform root => par == null ? this : par.root;
        public Transform parent { get => par; set => SetParent(value); }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 s = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
            }
            Host.Refresh(gameObject, true);
        }

        internal void Attach(Transform p)
        {
            par?.children.Remove(this);
            par = p;
            p?.children.Add(this);
            stamp = ++clock;
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
                if ((t = t.children.Find(c => c.name == part)) == null)
                    return null;
            return t;
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = lp + lr * Vector3.Scale(ls, p);
            return par == null ? q : par.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Quaternion.Inverse(lr) * ((par == null ? p : par.InverseTransformPoint(p)) - lp);
            return new Vector3(q.x / ls.x, q.y / ls.y, q.z / ls.z);
        }

        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.Self ? rotation * translation : translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));
        public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);

        void Turn(Quaternion q, Space relativeTo)
        {
            if (relativeTo == Space.Self)
                localRotation = lr * q;
            else
                rotation = q * rotation;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0)
                rotation = Quaternion.LookRotation(d, Vector3.up);
        }
    }
}
