// Stand-in for the Unity engine's object model: Object (with Unity's null for destroyed objects),
// GameObject, Component, Transform/RectTransform, Instantiate, Destroy, DontDestroyOnLoad.
// Written from the app's calls; StandIn.cs holds the host's part (frames, scenes, placeholders).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model with plain lists: a destroyed object compares equal to null,
    /// each GameObject keeps its own components, and Instantiate copies a hierarchy through a map
    /// from originals to copies, then points the copied fields at the copies. Activating, attaching
    /// and destroying hand off to StandIn, which holds the roots, the script list and the destroy
    /// queue.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        private string sName = string.Empty;

        public virtual string name
        {
            get { return sName; }
            set { sName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool bANull = !a, bBNull = !b;
            if (bANull || bBNull) return bANull && bBNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return o is Object u ? this == u : o == null && destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        // A deep copy of the object's hierarchy with its components; references into the copied
        // hierarchy point at the copies. The copy's scripts wake at once when it is active.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject goSrc = original as GameObject;
            // Only a GameObject can be copied here; a component also gives this exception. Unity
            // instead copies the component's whole object and returns the copy's component.
            if (!goSrc) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject goCopy = Clone(goSrc, map);
            goCopy.name = goSrc.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
            {
                if (kv.Key is Component c) CopyFields(c, (Component)kv.Value, map);
            }
            goCopy.transform.Attach(parent);
            StandIn.Refresh(goCopy);
            return (T)map[original];
        }

        private static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.active = src.active;
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component copy = c is Transform ? go.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform)) go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                Clone(child.gameObject, map).transform.Attach(go.transform);
            }
            return go;
        }

        // The fields a copy takes: the engine components' own state (not their runtime listeners),
        // and a script's serialized (public) fields.
        private static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).bEnabled = b.bEnabled;
            if (src is Transform t)
            {
                var d = (Transform)dst;
                d.localPosition = t.localPosition;
                d.rotation = t.rotation;
                if (t is RectTransform rt) ((RectTransform)d).sizeDelta = rt.sizeDelta;
            }
            foreach (FieldInfo f in StandIn.CopiedFields(src.GetType()))
            {
                f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return o && map.TryGetValue(o, out Object r) ? r : o;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in l) copy.Add(Remap(item, map));
                return copy;
            }
            return v;
        }

        // Takes effect at the end of the current frame (or of the next StandIn.Frame between frames).
        public static void Destroy(Object obj)
        {
            if (obj) StandIn.destroyQueue.Add(obj);
        }

        /// <summary>
        /// This stub takes only a GameObject, so a component fails the cast, and it keeps the root
        /// of a child. Unity also accepts components, and it keeps only root objects, warning
        /// otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool active = true;
        internal bool asset;            // a prefab asset: outside the scene, its scripts never run
        internal bool kept;             // DontDestroyOnLoad
        internal Dictionary<string, GameObject> prefabs;   // a root's prefab placeholders by field name

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool bInScene)
        {
            this.name = name;
            // Every object gets a RectTransform here, where a plain Unity GameObject holds a
            // Transform.
            rectTransform = new RectTransform();
            Attach(rectTransform);
            if (bInScene) StandIn.roots.Add(this);
        }

        public Transform transform
        {
            get { return rectTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed) return false;
                Transform p = rectTransform.parentT;
                return p == null ? !asset : p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            StandIn.Refresh(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !asset) StandIn.scripts.Add(mb);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            c.Made();
            if (c is MonoBehaviour mb)
            {
                StandIn.FillPlaceholders(mb);
                mb.Refresh();
            }
            return c;
        }

        // A missing engine component (Text, Button, Image, ...) is added, as the scene would have held it;
        // a missing app script stays missing.
        public T GetComponent<T>()
        {
            // Unity returns null for a component the object lacks; here that happens only for a
            // missing app script.
            return (T)(object)(Find(typeof(T)) ?? Missing(typeof(T)));
        }

        internal Component Find(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        // Inactive children are skipped; the state of this object's parents does not count (the
        // scene's panels may be shown in another order). A missing engine component is added here.
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : (T)(object)Missing(typeof(T));
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(list);
            return list.ToArray();
        }

        private void Collect<T>(List<T> list)
        {
            foreach (Component c in components)
            {
                if (c is T t) list.Add(t);
            }
            foreach (Transform child in rectTransform.children)
            {
                if (child.gameObject.active) child.gameObject.Collect(list);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parentT)
            {
                foreach (Component c in t.gameObject.components)
                {
                    if (c is T found) return found;
                }
            }
            return (T)(object)Missing(typeof(T));
        }

        private Component Missing(Type type)
        {
            return StandIn.IsEngineType(type) && !destroyed ? AddComponent(type) : null;
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            foreach (GameObject root in StandIn.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                GameObject go = root.FindActive(name);
                if (go) return go;
            }
            string sAlias;
            // Unity returns null at this point; this stub then tries the name's alias.
            if (StandIn.Aliases.TryGetValue(name, out sAlias))
            {
                GameObject go = StandIn.FindInScene(sAlias, true);
                if (go) return go;
            }
            return null;
        }

        private GameObject FindActive(string n)
        {
            if (name == n) return this;
            foreach (Transform child in rectTransform.children)
            {
                if (!child.gameObject.active) continue;
                GameObject go = child.gameObject.FindActive(n);
                if (go) return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        // Called once when AddComponent creates the component (not for copies made by Instantiate).
        internal virtual void Made()
        {
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
    }

    // Nothing is laid out: positions are what the scripts set.
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentT; }
        }

        internal Transform root
        {
            get { return parentT == null ? this : parentT.root; }
        }

        // Moves this transform under p (null: a root) without waking scripts.
        internal void Attach(Transform p)
        {
            if (parentT != null) parentT.children.Remove(this);
            else StandIn.roots.Remove(gameObject);
            parentT = p;
            if (p != null)
            {
                p.children.Add(this);
                gameObject.asset = p.gameObject.asset;
            }
            else if (!gameObject.asset)
            {
                StandIn.roots.Add(gameObject);
            }
        }

        // A child index past the last child adds blank children, as the scene would have held them.
        public Transform GetChild(int index)
        {
            // Unity throws for an index past the last child.
            while (children.Count <= index)
            {
                var go = new GameObject(children.Count.ToString(), false);
                go.transform.Attach(this);
            }
            return children[index];
        }

        // A child by name, inactive ones too; else the StandIn alias of the name, anywhere in the scene.
        public Transform Find(string n)
        {
            foreach (Transform child in children)
            {
                // Only a direct child's exact name is compared, so a path such as "a/b", which
                // Unity's Find follows, finds nothing here except through its alias.
                if (child.name == n && !child.destroyed) return child;
            }
            string sAlias;
            GameObject go = StandIn.Aliases.TryGetValue(n, out sAlias) ? StandIn.FindInScene(sAlias, true) : null;
            return go ? go.transform : null;
        }

        public void SetAsLastSibling()
        {
            if (parentT == null) return;
            parentT.children.Remove(this);
            parentT.children.Add(this);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            // The anchored position is simply the local x and y here; Unity's also depends on the
            // anchors and pivot.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
