// Part of the plain stand-in for the game engine: the base object, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        // Properties, not fields: a field reflection over game objects (saving, cloning) must not see.
        internal bool destroyed { get; set; }

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            // Two distinct destroyed objects compare equal here, whereas the engine compares their
            // instance IDs and finds them unequal.
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var c = Clone(original);
            var t = c is GameObject ? ((GameObject)c).transform : ((Component)c).transform;
            t.position = position;
            t.rotation = rotation;
            return c;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null) EngineHost.destroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj != null) EngineHost.Kill(obj);
        }

        /// <summary>
        /// The engine accepts only a root GameObject, or a component on one, and for any other
        /// target logs a warning and keeps nothing; this stub marks the root of the target's
        /// hierarchy instead.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var g = target as GameObject ?? ((Component)target).gameObject;
            g.transform.root.gameObject.kept = true;
        }

        // Copies the whole hierarchy of a GameObject (or of a component's GameObject); references into it are re-pointed.
        static Object Clone(Object o)
        {
            var g = o as GameObject;
            if (o is Component) g = ((Component)o).gameObject;
            if (g == null)
            {
                var copy = (Object)o.MemberwiseClone();
                copy.name = o.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var comps = new List<Component>();
            CloneTree(g, map, comps);
            foreach (var c in comps) CopyFields(c, map[c], c.GetType(), typeof(Component), map, 0);
            var root = (GameObject)map[g];
            root.name = g.name + "(Clone)";
            var rt = root.transform;
            rt.p = null;
            rt.lp = g.transform.position;
            rt.lr = g.transform.rotation;
            EngineHost.SyncTree(root);
            return map[o];
        }

        static void CloneTree(GameObject g, Dictionary<Object, Object> map, List<Component> comps)
        {
            var n = new GameObject(g.name) { layer = g.layer, tag = g.tag, isStatic = g.isStatic };
            n.active = g.active;
            map[g] = n;
            foreach (var c in g.components)
            {
                var k = c is Transform ? n.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    k.go = n;
                    n.components.Add(k);
                }
                map[c] = k;
                comps.Add(c);
            }
            foreach (var t in g.transform.children) CloneTree(t.gameObject, map, comps);
        }

        /// <summary>
        /// Every instance field is copied, including private and NonSerialized ones, and a
        /// dictionary is shared with the original; the engine's clone copies serialized fields only
        /// and leaves the rest as its constructor set them.
        /// </summary>
        static void CopyFields(object from, object to, Type t, Type stop, Dictionary<Object, Object> map, int depth)
        {
            for (; t != stop; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, Remap(f.GetValue(from), map, depth));
        }

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            var o = v as Object;
            if ((object)o != null)
            {
                Object c;
                return map.TryGetValue(o, out c) ? c : v;
            }
            var t = v.GetType();
            var a = v as Array;
            if (a != null)
            {
                var n = (Array)a.Clone();
                if (a.Rank == 1 && !t.GetElementType().IsValueType)
                    for (int i = 0; i < n.Length; i++) n.SetValue(Remap(n.GetValue(i), map, depth), i);
                return n;
            }
            if (v is IList && t.IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) n.Add(Remap(e, map, depth));
                return n;
            }
            if (depth < 8 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && t.Assembly != typeof(object).Assembly)
            {
                var n = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(v, n, t, null, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
