// Stand-in for Unity's engine API (not Unity itself): what Object.Instantiate does. A clone gets
// the serialized fields (public or [SerializeField]) of each component, with references inside the
// original hierarchy re-pointed to the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        internal static GameObject Clone(GameObject source, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root;
            bool wasBuilding = Host.building;
            Host.building = true;
            try
            {
                root = Tree(source, map);
                foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList()) Copy(pair.Key, pair.Value, map);
            }
            finally { Host.building = wasBuilding; }
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            else root.transform.localPosition = source.transform.position;
            Host.Refresh(root);
            return root;
        }

        static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfValue = src.activeSelfValue;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject c = Tree(child.gameObject, map);
                c.transform.parentValue = go.transform;
                go.transform.children.Add(c.transform);
            }
            return go;
        }

        static void Copy(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f)) f.SetValue(to, Value(f.GetValue(from), map));
                }
            }
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType, true);

        static bool Serializable(Type t, bool container)
        {
            if (t.IsArray) return container && Serializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return container && Serializable(t.GetGenericArguments()[0], false);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            // Any value type counts here, while Unity serializes a custom struct only when it is
            // marked Serializable.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static object Value(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(Value(a.GetValue(i), map), i);
                    return copy;
                case IList list when v.GetType().IsGenericType:
                    IList l = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object item in list) l.Add(Value(item, map));
                    return l;
                // A Serializable class instance falls through here and is shared with the
                // original, whereas a Unity clone gets its own copy of it.
                default: return v;
            }
        }
    }
}
