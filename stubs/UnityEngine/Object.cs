// Stand-in for Unity's engine: UnityEngine.Object (fake null, Destroy, DontDestroyOnLoad, Instantiate) and the
// serialization attributes.
using System;
using UnityHost;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal static int NextId() { return ++s_NextId; }
        internal int m_InstanceID = NextId();
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = x is null || x.m_Destroyed, yn = y is null || y.m_Destroyed;
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return exists != null; }
        public override bool Equals(object other)
        {
            if (other is Object o) return this == o;
            return other == null && m_Destroyed;
        }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.m_Destroyed) return;
            Core.toDestroy.Add((obj, Time.time + t));
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Any object is flagged here, including one under a parent, whereas Unity keeps only
            // root GameObjects, and components on them, across scene loads and logs a warning for
            // an object that has a parent.
            if (go != null) go.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (var go in Core.objects)
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                var c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var l = new System.Collections.Generic.List<Object>();
            foreach (var go in Core.objects)
                if (!go.m_Destroyed && go.activeInHierarchy)
                    foreach (var c in go.m_Components) if (type.IsInstanceOfType(c)) l.Add(c);
            return l.ToArray();
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

        public static Object Instantiate(Object original) { return Core.Instantiate(original, null, false, false, default, default); }
        public static Object Instantiate(Object original, Transform parent) { return Core.Instantiate(original, parent, true, false, default, default); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Core.Instantiate(original, parent, true, instantiateInWorldSpace, default, default); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Core.Instantiate(original, null, false, false, position, rotation, true); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Core.Instantiate(original, parent, true, false, position, rotation, true); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
