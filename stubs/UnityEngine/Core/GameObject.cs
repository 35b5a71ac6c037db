// Part of the plain stand-in for the game engine: the GameObject, holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept;

        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag here, where the engine throws for a tag that is not
        /// defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool isStatic { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            EngineHost.objects.Add(this);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                var p = transform.p;
                return active && ((object)p == null || p.gameObject.activeInHierarchy);
            }
        }

        // Live: not destroyed and not part of a prefab asset.
        internal bool live
        {
            get { return !destroyed && !transform.root.gameObject.prefab; }
        }

        public AudioSource audio
        {
            get { return GetComponent<AudioSource>(); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.go = this;
            components.Add(c);
            // The engine's serializer gives [Serializable] class fields a default instance.
            foreach (var f in componentType.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                var t = f.FieldType;
                if (t.IsClass && !t.IsArray && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly
                    && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(t, true));
            }
            EngineHost.Sync(c);
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            foreach (var c in Collect(typeof(T), includeInactive, new List<Component>())) l.Add((T)(object)c);
            return l.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Collect(type, includeInactive, new List<Component>()).ToArray();
        }

        List<Component> Collect(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !activeInHierarchy) return into;
            foreach (var c in components)
                if (type.IsInstanceOfType(c)) into.Add(c);
            foreach (var t in transform.children) t.gameObject.Collect(type, includeInactive, into);
            return into;
        }

        public void SendMessage(string methodName)
        {
            EngineHost.Send(this, methodName, false, null);
        }

        public void SendMessage(string methodName, object value)
        {
            EngineHost.Send(this, methodName, true, value);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike the engine, which throws; the first
        /// live, active object in the host's list wins.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in EngineHost.objects)
                if (g.tag == tag && g.live && g.activeInHierarchy) return g;
            return null;
        }
    }
}
