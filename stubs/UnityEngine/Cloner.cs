// Stand-in for Unity's serializer as used by Instantiate and by new components (Unity engine). Cloner copies a
// GameObject hierarchy: each component is made with its parameterless constructor, all instance fields are copied
// (arrays, lists and [Serializable] objects as copies) and every reference into the original hierarchy is remapped
// to the clone. Serial gives a new script's serialized strings, arrays, lists and [Serializable] objects their
// empty values, as Unity's serializer does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            if (go == null && original is Component) go = ((Component)original).m_GameObject;
            if (go == null) return CloneAsset(original);

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(go, map);
            foreach (KeyValuePair<Object, Object> p in new List<KeyValuePair<Object, Object>>(map))
                if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
            clone.m_Name = go.m_Name + "(Clone)";
            Transform t = clone.m_Transform;
            if (parent != null) t.SetParent(parent, worldStays);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;
            clone.m_ActiveSelf = go.m_ActiveSelf;
            if (clone.activeInHierarchy) Engine.Activate(clone);
            return map[original];
        }

        // Builds the clone's objects and components (root inactive, so nothing wakes before the copy is complete).
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.m_Name, false);
            dst.m_ActiveSelf = false;
            dst.m_Tag = src.m_Tag;
            dst.layer = src.layer;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_OnlyNamed = src.m_OnlyNamed;
            map[src] = dst;
            Transform st = src.m_Transform;
            if (st is RectTransform) Engine.AddComponent(dst, typeof(RectTransform));
            Transform dt = dst.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            if (st is RectTransform) ((RectTransform)dt).m_SizeDelta = ((RectTransform)st).m_SizeDelta;
            map[st] = dt;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = dst;
                if (c is Behaviour) ((Behaviour)n).m_Enabled = ((Behaviour)c).m_Enabled;
                dst.m_Components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in st.m_Children)
            {
                if (child.m_Destroyed) continue;
                GameObject cc = CloneTree(child.m_GameObject, map);
                cc.m_ActiveSelf = child.m_GameObject.m_ActiveSelf;
                Engine.RemoveRoot(cc);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return dst;
        }

        static Object CloneAsset(Object original)
        {
            Object n = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, n, null);
            n.m_Name = original.m_Name + "(Clone)";
            return n;
        }

        static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(object);
        }

        /// <summary>
        /// Every instance field below the engine base classes is copied, private and readonly ones
        /// included. Unity's Instantiate carries over only serialized fields (public or
        /// [SerializeField]), so a clone here can keep state that a Unity clone would have at its
        /// initial value.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(dst, Copy(f.GetValue(src), map, 0));
                }
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            Object o = v as Object;
            if (o != null)
            {
                Object m;
                return map != null && map.TryGetValue(o, out m) ? m : o;
            }
            if (depth > 8) return v;
            Type type = v.GetType();
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return n;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList n = (IList)Activator.CreateInstance(type, l.Count);
                foreach (object e in l) n.Add(Copy(e, map, depth + 1));
                return n;
            }
            if (Serial.IsSerializableClass(type))
            {
                object n = Activator.CreateInstance(type, true);
                // Inside a [Serializable] object, every field except [NonSerialized] ones is
                // copied, unlike Unity's serializer, which would copy only its public and
                // [SerializeField] fields.
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(Fields))
                    {
                        if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                        f.SetValue(n, Copy(f.GetValue(v), map, depth + 1));
                    }
                return n;
            }
            // Other reference types, such as dictionaries, sets and classes without
            // [Serializable], are shared with the original. Unity does not serialize such fields,
            // so there a clone keeps whatever value its own construction gave it.
            return v;
        }
    }

    internal static class Serial
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A plain class that Unity serializes inline: [Serializable], not an engine object, not a system type.
        internal static bool IsSerializableClass(Type t)
        {
            if (!t.IsClass || t.IsAbstract || !t.IsSerializable || typeof(Object).IsAssignableFrom(t)
                || typeof(Delegate).IsAssignableFrom(t) || t.IsArray || t.IsGenericTypeDefinition) return false;
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
            return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // The fields Unity serializes on a script: public or [SerializeField], not static, readonly or [NonSerialized].
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    yield return f;
                }
        }

        internal static void FillDefaults(object obj, int depth)
        {
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                Type ft = f.FieldType;
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray && ft.GetArrayRank() == 1) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                else if (depth < 7 && IsSerializableClass(ft))
                {
                    v = Activator.CreateInstance(ft, true);
                    FillDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(obj, v);
            }
        }
    }
}
