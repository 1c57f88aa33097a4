// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with only the members the scripts in src/ call. The life cycle runs in EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;
        /// <summary>The resource path an asset was registered under.</summary>
        internal string assetPath;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static Object Instantiate(Object original) => EngineHost.Clone(original);
        /// <summary>
        /// Destroying a Component only flags it, so it stays in its GameObject's list, where
        /// GetComponent can still return it (comparing equal to null), and it gets no OnDisable.
        /// Unity removes it and sends OnDisable.
        /// </summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) EngineHost.destroyQueue.Add(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) g.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset, keep;
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            EngineHost.roots.Add(this);
            foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && (transform.parentT is null ? !asset && !destroyed : transform.parentT.go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            Attach(c);
            EngineHost.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>This object and all below it, depth first.</summary>
        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform c in transform.children.ToList())
                foreach (GameObject g in c.go.Tree()) yield return g;
        }

        /// <summary>Finds an active scene object by name, or by an "A/B/C" path from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                string[] parts = name.Split('/', 2);
                return EngineHost.roots.Where(r => r.name == parts[0] && r.activeInHierarchy)
                    .Select(r => r.transform.Find(parts[1])?.go).FirstOrDefault(g => g != null && g.activeInHierarchy);
            }
            return EngineHost.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            EngineHost.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool awoken, running, started;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; EngineHost.Sync(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Quaternion rotation
        {
            get => parentT is null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        /// <summary>Positions are kept local, so worldPositionStays has no effect here.</summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (parentT is null) EngineHost.roots.Remove(go); else parentT.children.Remove(this);
            parentT = p;
            if (p is null) EngineHost.roots.Add(go); else p.children.Add(this);
            EngineHost.Refresh(go);
        }

        /// <summary>Finds a child by name or path, active or not.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.go.name == part);
                if (t is null) return null;
            }
            return t;
        }

        public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = Quaternion.Euler(eulers.x, eulers.y, eulers.z);
            if (relativeTo == Space.Self) localRotation = localRotation * q;
            else rotation = q * rotation;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    public sealed class SerializeField : Attribute { }
}
