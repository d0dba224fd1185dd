// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, MonoBehaviour): only what the game's scripts call, behaving as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string objName;
        internal bool destroyed;

        public virtual string name { get { return objName; } set { objName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Takes effect at the end of the frame; null is ignored.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component).gameObject;
            go.kept = true;
        }

        public static Object Instantiate(Object original)
        {
            bool wasLoading = Engine.loading;
            Engine.loading = true;
            // Only GameObjects can be copied: a component passed in throws on this cast, while
            // Unity clones its GameObject and returns the matching component.
            GameObject copy = ((GameObject)original).Clone(null);
            Engine.loading = wasLoading;
            if (!wasLoading)
                Engine.AwakeAll();
            return copy;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c))
                            return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!Engine.buildingPrefab)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool isKept
        {
            get { return kept || (transform.parent != null && transform.parent.gameObject.isKept); }
        }

        /// <summary>
        /// Only the flag changes; Unity also sends OnEnable or OnDisable and runs Awake on first
        /// activation.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T));
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (!Engine.loading && !Engine.buildingPrefab && activeInHierarchy)
                Engine.SendAwake(c);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed)
                    return (T)c;
            return null;
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name + (parent == null ? "(Clone)" : ""));
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            if (parent != null)
                copy.transform.SetParent(parent, false);
            foreach (Component c in components)
                if (!(c is Transform))
                    copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Clone(copy.transform);
            return copy;
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public bool CompareTag(string t) { return gameObject.CompareTag(t); }

        internal Component Copy()
        {
            // A shallow copy: fields that refer to objects in the source hierarchy keep pointing
            // there, while Unity's Instantiate redirects them to the copies.
            Component c = (Component)MemberwiseClone();
            c.awoken = false;
            c.started = false;
            return c;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            // No rotation here; Unity also turns the offset by the parent's rotation.
            get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
            set
            {
                if (parent == null)
                    localPosition = value;
                else
                {
                    Vector3 s = parent.lossyScale;
                    Vector3 d = value - parent.position;
                    localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
                }
            }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            if (worldPositionStays)
                position = world;
        }

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>The direct child of that name, or null.</summary>
        public Transform FindChild(string childName)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == childName && !child.destroyed)
                    return child;
            return null;
        }
    }

    public class RectTransform : Transform { }
}
