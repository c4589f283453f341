// Stand-in for the Unity host (the player that runs the scenes). Not part of Unity's API: the example
// and the tests drive the engine through this class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    // STAND-IN ENTRY (not part of Unity): what the Unity host does — the scene list, the frame loop, the placeholder table.
    //
    // Placeholders (what the unwritten scenes and prefabs would hold): when a script is added, each null
    // public field of GameObject, Transform or Component type gets an object named after the field.
    // Screens and prefabs are filled first, so a script's screens (and their scripts' fields) exist before
    // its other fields. A `panel*` or prefab name is the same object across the script's root and the
    // scene's other roots; another name is the first (shallowest) object of that name below the script's
    // own object, so a manager shares its screen's input field while two screens keep their own `btnBack`.
    // Else it is made: `prefab*`/`PREFAB_*` fields get an asset (named without the prefix; its scripts never
    // run, Instantiate makes live copies), `panel*` objects go under the root (a screen beside the others),
    // the rest under the script's object, unless Parents holds them deeper; a name in Aliases is the object
    // it stands for (below the script's own object first). GameObject/Transform placeholders carry ScriptsFor(owner, field).
    // Start state: `panel*` (but those in Shown), `empty*`, `goEmpty*` inactive (shown by code); GameObject
    // fields named `go*`/`img*` inactive unless they carry scripts (error tips, red dots, loading marks);
    // all others active. Toggles of a script with one ToggleGroup field sit in (and join) that group.
    //
    // Timing: Destroy takes effect at the end of the frame or Dispatch it is called in (from outside both,
    // at the end of the next one). LoadScene asked for inside a frame, a Dispatch or a scene load happens
    // at their end (a load asked for while loading: at the end of the next frame); from outside them
    // (the host, a test) it loads at once.
    public static class StandIn
    {
        public static List<Type[]> Scenes = new List<Type[]>();
        public static Func<Type, string, Type[]> ScriptsFor;
        // (script type) -> the names of the child objects that the scene held under it, in order (those not
        // made by then are made before its fields, active unless in Hidden, carrying ScriptsFor(script type,
        // name)); "a/b=text" sets the text of b's first Text (a button's label).
        public static Func<Type, string[]> ChildrenFor;
        // Objects made for ChildrenFor that the scene held hidden (shown by code).
        public static HashSet<string> Hidden = new HashSet<string>();
        // Placeholders that the scene held deeper: name -> the path of the object it sits in, "./a/b" below
        // the script's object or "holder/a/b" below the placeholder named holder (missing steps are made).
        public static Dictionary<string, string> Parents = new Dictionary<string, string>();
        public static float FrameTime = 0.05f;
        // Names the files look up that a scene would have held (e.g. "Canvas", "Panel_HomePage") -> the
        // placeholder that stands for it; GameObject.Find and Transform.Find try it when the name is missing.
        public static Dictionary<string, string> Aliases = new Dictionary<string, string>();
        // Fields named like a prefab that the scene held as an object of its own (used in place, never instantiated).
        public static HashSet<string> InScene = new HashSet<string>();
        // Panels (and goEmpty pages) that their scene or prefab shows when it opens (the others start hidden).
        public static HashSet<string> Shown = new HashSet<string>();
        // Prefab fields whose prefab has a height of its own (a list's row), by field name.
        public static Dictionary<string, float> Heights = new Dictionary<string, float>();
        // Exceptions thrown by scripts during engine callbacks: logged, as Unity does, and kept here.
        public static List<Exception> Errors = new List<Exception>();

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();
        private static bool inFrame, loading;
        private static int pendingScene = -1;

        // One frame: Time advances by FrameTime; Start, Update, due Invokes, coroutines, LateUpdate,
        // then the queued destroys and scene load.
        public static void Frame()
        {
            inFrame = true;
            Time.frameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            try
            {
                Each(mb =>
                {
                    if (!mb.live || mb.started) return;
                    mb.started = true;
                    Call(mb, "Start");
                });
                Each(mb => { if (mb.live && mb.started) Call(mb, "Update"); });
                Each(mb => mb.RunInvokes());
                Each(mb => mb.StepCoroutines());
                Each(mb => { if (mb.live && mb.started) Call(mb, "LateUpdate"); });
            }
            finally
            {
                inFrame = false;
                EndOfFrame();
            }
        }

        private static void Each(Action<MonoBehaviour> a)
        {
            foreach (MonoBehaviour mb in scripts.ToArray())
            {
                if (!mb.destroyed) a(mb);
            }
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < n; i++) Frame();
        }

        // Runs an outside event (input, a server's or SDK's report) as the engine runs a frame's
        // callbacks: an exception is logged, queued destroys and a scene load happen when it returns.
        public static void Dispatch(Action action)
        {
            bool bOuter = !inFrame;
            inFrame = true;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Report(ex, null);
            }
            finally
            {
                if (bOuter)
                {
                    inFrame = false;
                    EndOfFrame();
                }
            }
        }

        // The user presses a key (the phone's back key is Escape): GetKeyDown reports it for one frame.
        public static void Press(KeyCode key)
        {
            Input.keyDown = key;
            try
            {
                Frame();
            }
            finally
            {
                Input.keyDown = null;
            }
        }

        // The user leaves the app for that long and comes back: OnApplicationPause(true) to every live
        // script, the real clock moves on with no frames run (a paused app runs none), then OnApplicationPause(false).
        public static void Pause(float seconds)
        {
            Dispatch(() => Each(mb => { if (mb.live) Call(mb, "OnApplicationPause", false, true); }));
            Time.fPaused += seconds;
            Dispatch(() => Each(mb => { if (mb.live) Call(mb, "OnApplicationPause", false, false); }));
        }

        // A tap on the object: pointer down/up, then the Button's onClick or the Toggle's switch (when
        // active and interactable), then pointer click. False when the object cannot be tapped.
        public static bool Click(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            var btn = (Button)go.Find(typeof(Button));
            var tg = (Toggle)go.Find(typeof(Toggle));
            if ((btn && !btn.IsInteractable()) || (tg && !tg.IsInteractable())) return false;
            Dispatch(() =>
            {
                Fire(go, EventTriggerType.PointerDown);
                Fire(go, EventTriggerType.PointerUp);
                if (btn) btn.onClick.Invoke();
                if (tg) tg.isOn = !tg.isOn;
                Fire(go, EventTriggerType.PointerClick);
            });
            return true;
        }

        // Typing into an InputField: select, the text (onValueChanged), onEndEdit, deselect.
        public static bool Enter(GameObject go, string text)
        {
            var input = go ? (InputField)go.Find(typeof(InputField)) : null;
            if (!input || !go.activeInHierarchy || !input.IsInteractable()) return false;
            Dispatch(() =>
            {
                Fire(go, EventTriggerType.Select);
                input.text = text;
                input.onEndEdit.Invoke(input.text);
                Fire(go, EventTriggerType.Deselect);
            });
            return true;
        }

        // Fires the object's EventTrigger entries of that type, its scripts' pointer handlers and its scroll view's drag.
        public static void Fire(GameObject go, EventTriggerType id)
        {
            Dispatch(() =>
            {
                var data = new PointerEventData();
                foreach (Component c in go.components.ToArray())
                {
                    if (c is ScrollRect sr) sr.Dragged(id);
                    if (c is EventTrigger et)
                    {
                        foreach (EventTrigger.Entry e in et.triggers.ToArray())
                        {
                            if (e.eventID == id) e.callback.Invoke(data);
                        }
                    }
                    if (id == EventTriggerType.PointerDown && c is IPointerDownHandler d) d.OnPointerDown(data);
                    if (id == EventTriggerType.PointerUp && c is IPointerUpHandler u) u.OnPointerUp(data);
                }
            });
        }

        // Destroys every object (kept ones too), clears PlayerPrefs and the opened-URL list, time back to 0.
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            scripts.Clear();
            destroyQueue.Clear();
            resources.Clear();
            Errors.Clear();
            PlayerPrefs.prefs.Clear();
            Application.OpenedURLs.Clear();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Time.fPaused = 0f;
            pendingScene = -1;
            inFrame = loading = false;
            SceneManager.active = new Scene(-1);
        }

        // Every live scene object, depth first.
        public static IEnumerable<GameObject> Objects()
        {
            var list = new List<GameObject>();
            foreach (GameObject root in roots.ToArray()) Walk(root, list);
            return list;
        }

        private static void Walk(GameObject go, List<GameObject> list)
        {
            if (go.destroyed) return;
            list.Add(go);
            foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, list);
        }

        internal static void LoadScene(int index)
        {
            if (inFrame || loading)
            {
                pendingScene = index;
                return;
            }
            if (index < 0 || index >= Scenes.Count)
            {
                Report(new ArgumentException("Scene with build index " + index + " couldn't be loaded: it is not in StandIn.Scenes"), null);
                return;
            }
            loading = true;
            try
            {
                foreach (GameObject go in roots.ToArray())
                {
                    if (!go.kept) DestroyNow(go);
                }
                SceneManager.active = new Scene(index);
                // All of the scene's objects exist before the first Awake, as in a loaded scene.
                var made = new List<GameObject>();
                foreach (Type t in Scenes[index])
                {
                    // A screen (UIX) after the first script sits on its panel (panelX) under the first
                    // script's object (the canvas), beside the panels it opens, not holding them.
                    bool bScreen = made.Count > 0 && t.Name.StartsWith("UI");
                    var go = new GameObject(bScreen ? "panel" + t.Name.Substring(2) : t.Name);
                    go.active = false;
                    if (bScreen) go.transform.Attach(made[0].transform);
                    go.AddComponent(t);
                    made.Add(go);
                }
                foreach (GameObject go in made) go.SetActive(true);
            }
            finally
            {
                loading = false;
            }
        }

        private static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object o = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(o);
            }
            if (pendingScene >= 0)
            {
                int i = pendingScene;
                pendingScene = -1;
                LoadScene(i);
            }
        }

        // OnDisable then OnDestroy (for scripts that woke), depth first; then the objects are gone.
        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                // As in Unity, the whole hierarchy is disabled (children still there) before anything is destroyed.
                DisableTree(go);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                {
                    if (!(c is Transform)) DestroyNow(c);
                }
                go.transform.destroyed = true;
                go.destroyed = true;
                Transform p = go.transform.parentT;
                if (p != null) p.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.live)
                    {
                        mb.live = false;
                        Call(mb, "OnDisable");
                    }
                    if (mb.awoken) Call(mb, "OnDestroy");
                    mb.StopAllCoroutines();
                    mb.CancelInvoke();
                    scripts.Remove(mb);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
        }

        private static void DisableTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.live && !mb.destroyed)
                {
                    mb.live = false;
                    Call(mb, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) DisableTree(child.gameObject);
        }

        // Awake/OnEnable/OnDisable for the object and its children after an activation change.
        internal static void Refresh(GameObject go)
        {
            if (go.asset || go.destroyed) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.Refresh();
            }
            foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static MethodInfo Method(Type t, string name, int iArgs = 0)
        {
            MethodInfo m;
            if (methods.TryGetValue((t, name), out m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
            {
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == iArgs);
            }
            methods[(t, name)] = m;
            return m;
        }

        // Calls a script's message method by name; a Start that returns IEnumerator runs as a coroutine.
        internal static bool Call(MonoBehaviour mb, string name, bool bInvoke = false, params object[] args)
        {
            MethodInfo m = Method(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object r = m.Invoke(mb, args.Length == 0 ? null : args);
                if (r is System.Collections.IEnumerator e && !bInvoke) mb.StartCoroutine(e);
            }
            catch (Exception ex)
            {
                Report(ex, mb);
            }
            return true;
        }

        internal static void Report(Exception ex, Object context)
        {
            if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            Errors.Add(ex);
            Debug.LogError((context ? context.name + ": " : string.Empty) + ex);
        }

        // A concrete engine component (Text, Button, AudioSource, ...), not a base class.
        internal static bool IsEngineType(Type t)
        {
            return IsEngineNs(t) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component);
        }

        private static bool IsEngineNs(Type t)
        {
            return t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
        }

        // Unity keeps (and copies) a script's public fields of the kinds it can store.
        private static bool IsSerialized(FieldInfo f)
        {
            return f.IsPublic && !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && Storable(f.FieldType);
        }

        private static bool Storable(Type t)
        {
            if (t.IsArray) return Storable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsValueType && IsEngineNs(t))
                || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        // The fields Instantiate copies: an engine component's state (not its event listeners, not the
        // engine's bookkeeping), a script's serialized fields.
        internal static FieldInfo[] CopiedFields(Type t)
        {
            FieldInfo[] fields;
            if (copied.TryGetValue(t, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type b = t; b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(RectTransform) && b != typeof(Transform) && b != typeof(Component); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool bEngine = IsEngineNs(b) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType);
                    if (bEngine || (!IsEngineNs(b) && IsSerialized(f))) list.Add(f);
                }
            }
            copied[t] = fields = list.ToArray();
            return fields;
        }

        // Fills the script's null GameObject/Transform/Component fields with placeholders: screens and
        // prefabs first (their scripts fill theirs), then a ToggleGroup, then the other components.
        internal static void FillPlaceholders(MonoBehaviour mb)
        {
            if (IsEngineNs(mb.GetType())) return;
            var fields = new List<FieldInfo>();
            for (Type b = mb.GetType(); b != typeof(MonoBehaviour); b = b.BaseType)
            {
                foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(f) && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType))) fields.Add(f);
                }
            }
            // Child objects the scene held under the script, in that order, found by name (e.g. a plugin's bridge object).
            foreach (string sChild in ChildrenFor?.Invoke(mb.GetType()) ?? new string[0])
            {
                // A path "a/b" is a child b of the child a (a button's icon), each step found or made.
                Transform tChild = mb.transform;
                string[] parts = sChild.Split(new[] { '=' }, 2);
                foreach (string sStep in parts[0].Split('/'))
                {
                    Transform tNext = tChild.Find(sStep);
                    if (tNext == null)
                    {
                        tNext = new GameObject(sStep).transform;
                        tNext.gameObject.active = !Hidden.Contains(sStep);
                        tNext.Attach(tChild);
                        foreach (Type t in ScriptsFor?.Invoke(mb.GetType(), sStep) ?? new Type[0]) tNext.gameObject.AddComponent(t);
                    }
                    tChild = tNext;
                }
                tChild.SetAsLastSibling();
                if (parts.Length == 2) tChild.GetComponentInChildren<Text>().text = parts[1];
            }
            FieldInfo[] groups = fields.Where(f => f.FieldType == typeof(ToggleGroup)).ToArray();
            IEnumerable<FieldInfo> ordered = fields.OrderBy(f => f.FieldType == typeof(GameObject) || typeof(Transform).IsAssignableFrom(f.FieldType) ? 0 : f.FieldType == typeof(ToggleGroup) ? 1 : 2);
            foreach (FieldInfo f in ordered)
            {
                if (mb.destroyed || f.GetValue(mb) is Object o && o) continue;
                Transform parent = null;
                if (f.FieldType == typeof(Toggle) && groups.Length == 1) parent = ((ToggleGroup)groups[0].GetValue(mb)).transform;
                GameObject go = Placeholder(mb, f.Name, f.FieldType, parent);
                if (f.FieldType == typeof(GameObject)) f.SetValue(mb, go);
                else if (typeof(Transform).IsAssignableFrom(f.FieldType)) f.SetValue(mb, go.transform);
                else f.SetValue(mb, go.Find(f.FieldType) ?? go.AddComponent(f.FieldType));
            }
        }

        private static GameObject Placeholder(MonoBehaviour owner, string name, Type type, Transform parent)
        {
            GameObject root = owner.transform.root.gameObject;
            bool bPanel = name.StartsWith("panel"), bScreen = type == typeof(GameObject) || typeof(Transform).IsAssignableFrom(type);
            IEnumerable<GameObject> scope = root.asset ? new[] { root } : new[] { root }.Concat(roots.Where(r => r != root && !r.kept && !r.destroyed).ToArray());
            GameObject go;
            if ((name.StartsWith("prefab") || name.StartsWith("PREFAB_")) && !InScene.Contains(name))
            {
                foreach (GameObject r in scope)
                {
                    if (r.prefabs != null && r.prefabs.TryGetValue(name, out go)) return go;
                }
                go = NewAsset(name.StartsWith("prefab") ? name.Substring(6) : name.Substring(7), ScriptsFor?.Invoke(owner.GetType(), name));
                float fHeight;
                if (Heights.TryGetValue(name, out fHeight)) go.rectTransform.sizeDelta = new Vector2(go.rectTransform.sizeDelta.x, fHeight);
                (root.prefabs ?? (root.prefabs = new Dictionary<string, GameObject>()))[name] = go;
                return go;
            }
            string sPath;
            if (Aliases.TryGetValue(name, out sPath) && (FindDeep(owner.gameObject, sPath) ?? FindInScene(sPath)) is GameObject goAlias) return goAlias;
            Type[] types = bScreen ? ScriptsFor?.Invoke(owner.GetType(), name) : null;
            foreach (GameObject r in bPanel ? scope : new[] { owner.gameObject })
            {
                go = FindDeep(r, name);
                // A panel of the same name that carries other scripts is another screen (panelSetting under UIWuC / UIWuS).
                if (go && (!bPanel || types == null || types.All(t => go.Find(t) != null))) return go;
            }
            bool bScripts = types != null && types.Length > 0;
            go = new GameObject(name, false);
            if (!Shown.Contains(name) && (bPanel || name.StartsWith("empty") || name.StartsWith("goEmpty"))) go.active = false;
            else if (type == typeof(GameObject) && (name.StartsWith("go") || name.StartsWith("img"))) go.active = bScripts;
            Transform holder = null;
            if (Parents.TryGetValue(name, out sPath))
            {
                string[] steps = sPath.Split('/');
                holder = steps[0] == "." ? owner.transform : scope.Select(r => FindDeep(r, steps[0])).FirstOrDefault(g => g)?.transform;
                for (int i = 1; i < steps.Length && holder != null; i++)
                {
                    Transform next = holder.Find(steps[i]);
                    if (next == null)
                    {
                        next = new GameObject(steps[i]).transform;
                        next.Attach(holder);
                    }
                    holder = next;
                }
            }
            go.transform.Attach(parent ?? holder ?? (bPanel ? root.transform : owner.transform));
            if (bScripts)
            {
                foreach (Type t in types) go.AddComponent(t);
            }
            return go;
        }

        // A prefab asset carrying the given scripts (fields filled, never run).
        internal static GameObject NewAsset(string name, Type[] types)
        {
            var go = new GameObject(name, false);
            go.asset = true;
            if (types != null)
            {
                foreach (Type t in types) go.AddComponent(t);
            }
            return go;
        }

        private static GameObject FindDeep(GameObject go, string name)
        {
            var queue = new Queue<GameObject>();
            queue.Enqueue(go);
            while (queue.Count > 0)
            {
                GameObject g = queue.Dequeue();
                if (g.destroyed) continue;
                if (g.name == name) return g;
                foreach (Transform child in g.transform.children) queue.Enqueue(child.gameObject);
            }
            return null;
        }

        // A scene object by name, active or not (for Aliases); bActiveFirst (a script's Find): an active one
        // first, as of two placeholders of that name (panelSetting of UIWuC and UIWuS) the shown screen is meant.
        internal static GameObject FindInScene(string name, bool bActiveFirst = false)
        {
            GameObject goActive = bActiveFirst ? Objects().FirstOrDefault(g => g.name == name && g.activeInHierarchy) : null;
            if (goActive) return goActive;
            foreach (GameObject root in roots.ToArray())
            {
                GameObject go = FindDeep(root, name);
                if (go) return go;
            }
            return null;
        }
    }
}
