// What Object.Instantiate does (not a Unity type): copies a GameObject hierarchy with its
// components, and the components' serializable fields (public and private; not [NonSerialized],
// readonly or delegates). References to objects of the copied hierarchy are remapped to the copy;
// lists, arrays and [Serializable] classes are copied deeply; other values Unity would not
// serialize keep the new component's initial value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return original.CloneAsset();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy;
            Loop.defer++;
            try
            {
                copy = Tree(src, null, map, pairs);
                foreach (var (s, d) in pairs) Fields(s, d, map);
                copy.name = src.name + "(Clone)";
                copy.transform.lp = position ?? src.transform.position;
                copy.transform.lr = rotation ?? src.transform.rotation;
            }
            finally { Loop.defer--; }
            Loop.SyncTree(copy);
            return original is Component c ? (Object)map[c] : copy;
        }

        static GameObject Tree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, self = src.self };
            map[src] = g;
            map[src.transform] = g.transform;
            var t = g.transform;
            t.lp = src.transform.lp; t.lr = src.transform.lr; t.ls = src.transform.ls;
            if (parent != null) { t.p = parent; parent.kids.Add(t); }
            foreach (var c in src.comps.Where(c => !(c is Transform) && !c.destroyed))
            {
                var d = g.AddRaw(c.GetType());
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var k in src.transform.kids) Tree(k.gameObject, t, map, pairs);
            return g;
        }

        static void Fields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
                 && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (Copy(f.GetValue(src), map, out var v)) f.SetValue(dst, v);
                }
            if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
        }

        static bool Copy(object v, Dictionary<object, object> map, out object r)
        {
            r = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
            // The map keeps one copy per source object, so two fields holding the same list, array
            // or [Serializable] object share one copy here, and cycles end. Unity's serializer,
            // without [SerializeReference], gives each field its own copy.
            if (map.TryGetValue(v, out var done)) { r = done; return true; }
            var t = v.GetType();
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = r = na;
                for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, out var e)) na.SetValue(e, i);
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                map[v] = r = nl;
                foreach (var e in (IList)v) { Copy(e, map, out var ce); nl.Add(ce); }
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(v is IEnumerable))
            {
                var n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = r = n;
                Fields(v, n, map);
                return true;
            }
            return false;
        }
    }
}
