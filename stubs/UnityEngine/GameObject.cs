// Stand-in for Unity's GameObject: active flags, layer, tag, components and the scene's
// object list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private bool active = true;
        private readonly Transform trans;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform) && type != typeof(Transform))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, Transform trans)
        {
            this.name = name;
            this.trans = trans;
            PlayerLoop.SceneObjects.Add(this);
            Attach(trans);
        }

        public Transform transform
        {
            get { return trans; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            PlayerLoop.ActiveChanged(this, was);
        }

        internal void SetActiveFlag(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is MonoBehaviour && activeInHierarchy)
            {
                PlayerLoop.Awake((MonoBehaviour)component);
            }
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (!isAsset)
            {
                PlayerLoop.Register(component);
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T)
                {
                    return (T)(object)component;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add((T)(object)component);
                }
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(trans, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform node, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !node.gameObject.activeInHierarchy)
            {
                return;
            }
            found.AddRange(node.gameObject.GetComponents<T>());
            for (int i = 0; i < node.childCount; i++)
            {
                Collect(node.GetChild(i), includeInactive, found);
            }
        }

        /// <summary>The first active scene object of that name.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in PlayerLoop.SceneObjects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
