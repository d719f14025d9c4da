// Stand-in for the Unity engine's player loop (the engine is not to be had here). It keeps the
// live objects, calls the lifecycle methods by name as Unity does, runs Invoke timers, coroutines,
// end-of-frame destruction and scene loads, and gives the host (example/, tests/) its hooks:
// player settings, scene contents, running frames, taps, drags and printing the object tree.
// None of its public members belongs to Unity; the game's scripts do not call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class StandIn
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<Object> s_ToDestroy = new List<Object>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<Coroutine> s_Invokes = new List<Coroutine>();
        private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();
        private static string s_PendingScene;
        private static int s_Building;
        internal static int s_Frame;
        internal static string s_GuiTap;
        internal static bool s_Dragging;

        /// <summary>Exceptions thrown by the game's methods, printed and kept, as Unity logs and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // ---- host settings ----

        public static void SetPlayer(string bundleIdentifier, string version, string dataPath, string persistentDataPath = null)
        {
            Application.s_BundleIdentifier = bundleIdentifier;
            Application.s_Version = version;
            Application.s_DataPath = dataPath;
            Application.s_PersistentDataPath = persistentDataPath;
        }

        public static void RegisterScene(string name, Action build)
        {
            s_Scenes[name] = build;
        }

        /// <summary>Destroys every object and pending timer, coroutine and scene change, for a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            s_ToDestroy.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingScene = null;
            s_GuiTap = null;
            s_Dragging = false;
            Exceptions.Clear();
        }

        internal static void LoadScene(string name)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded");
                return;
            }
            s_PendingScene = name;
        }

        /// <summary>Loads a scene at once, as the player does with its first scene.</summary>
        public static void StartScene(string name)
        {
            LoadScene(name);
            ChangeScene();
        }

        // ---- the frame loop ----

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.c_DeltaTime);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        public static void RunFrame()
        {
            s_Frame++;
            Time.s_Time += Time.c_DeltaTime;
            List<MonoBehaviour> behaviours = Live();
            foreach (MonoBehaviour b in behaviours)
            {
                if (!b.m_Started && IsLive(b))
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            }
            // FixedUpdate runs exactly once per frame here, right before Update. Unity runs it
            // zero or more times per frame to keep to its fixed time step.
            CallAll(behaviours, "FixedUpdate");
            CallAll(behaviours, "Update");
            RunInvokes();
            RunCoroutines();
            CallAll(behaviours, "LateUpdate");
            CallAll(behaviours, "OnGUI");
            s_GuiTap = null;
            foreach (Object o in s_ToDestroy.ToArray())
            {
                DestroyNow(o);
            }
            s_ToDestroy.Clear();
            ChangeScene();
        }

        private static void ChangeScene()
        {
            if (s_PendingScene == null)
            {
                return;
            }
            string scene = s_PendingScene;
            s_PendingScene = null;
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.transform.parent == null && !go.m_Kept)
                {
                    DestroyNow(go);
                }
            }
            s_Scenes[scene]();
        }

        private static List<MonoBehaviour> Live()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.m_Awoken)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static bool IsLive(MonoBehaviour b)
        {
            return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void CallAll(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.m_Started && IsLive(b))
                {
                    Call(b, method);
                }
            }
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m != null)
            {
                Guard(() => m.Invoke(b, null));
            }
        }

        private static MethodInfo FindMethod(Type type, string method)
        {
            string key = type.FullName + ":" + method;
            MethodInfo found;
            if (!s_Methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_Methods[key] = found;
            }
            return found;
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Exceptions.Add(inner);
                Console.WriteLine("Exception: " + inner);
            }
        }

        // ---- lifecycle ----

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            return s_Objects.ToArray();
        }

        internal static void Awake(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && !b.m_Awoken && s_Building == 0)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive)
            {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            foreach (GameObject g in tree)
            {
                if (now && g.activeInHierarchy)
                {
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        Awake(c);
                    }
                }
                else if (!now)
                {
                    s_Coroutines.RemoveAll(co => co.m_Owner.gameObject == g);
                }
            }
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.gameObject);
            foreach (Transform child in t.m_Children.ToArray())
            {
                Collect(child, list);
            }
        }

        internal static void Destroy(Object obj)
        {
            if ((object)obj != null && !s_ToDestroy.Contains(obj))
            {
                s_ToDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                c.gameObject.m_Components.Remove(c);
                Destroyed(c);
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            Collect(go.transform, tree);
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_Components.ToArray())
                {
                    Destroyed(c);
                }
            }
            foreach (GameObject g in tree)
            {
                g.m_Destroyed = true;
                s_Objects.Remove(g);
            }
            if (go.transform.m_Parent != null)
            {
                go.transform.m_Parent.m_Children.Remove(go.transform);
            }
        }

        private static void Destroyed(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null && b.m_Awoken)
            {
                Call(b, "OnDestroy");
            }
            c.m_Destroyed = true;
            s_Coroutines.RemoveAll(co => co.m_Owner == c);
        }

        internal static RectTransform MakeRectTransform(GameObject go)
        {
            Transform old = go.transform;
            RectTransform rect = new RectTransform();
            rect.m_GameObject = go;
            rect.localPosition = old.localPosition;
            rect.localScale = old.localScale;
            rect.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rect;
            }
            rect.m_Children = old.m_Children;
            foreach (Transform child in rect.m_Children)
            {
                child.m_Parent = rect;
            }
            go.m_Components[0] = rect;
            go.transform = rect;
            return rect;
        }

        // ---- timers and coroutines ----

        internal static void Invoke(MonoBehaviour b, string methodName, float time)
        {
            s_Invokes.Add(new Coroutine { m_Owner = b, m_Method = methodName, m_ResumeAt = Time.s_Time + time });
        }

        // A timer of an inactive object waits until it is active again.
        private static void RunInvokes()
        {
            foreach (Coroutine invoke in s_Invokes.ToArray())
            {
                if (invoke.m_Owner.m_Destroyed)
                {
                    s_Invokes.Remove(invoke);
                }
                else if (invoke.m_ResumeAt <= Time.s_Time + 0.0001f && invoke.m_Owner.gameObject.activeInHierarchy)
                {
                    s_Invokes.Remove(invoke);
                    Call(invoke.m_Owner, invoke.m_Method);
                }
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = b, m_Routine = routine };
            if (Step(co))
            {
                s_Coroutines.Add(co);
            }
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour b)
        {
            s_Coroutines.RemoveAll(co => co.m_Owner == b);
        }

        private static bool Step(Coroutine co)
        {
            co.m_SteppedFrame = s_Frame;
            bool more = false;
            Guard(() => more = co.m_Routine.MoveNext());
            if (more)
            {
                WaitForSeconds wait = co.m_Routine.Current as WaitForSeconds;
                // Any yielded value other than WaitForSeconds resumes on the next frame's pass,
                // including a Coroutine or WaitForEndOfFrame. Unity instead waits for a yielded
                // Coroutine to finish, and resumes WaitForEndOfFrame at the end of the same frame.
                co.m_ResumeAt = wait == null ? 0 : Time.s_Time + wait.m_Seconds;
            }
            return more;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_SteppedFrame != s_Frame && co.m_ResumeAt <= Time.s_Time + 0.0001f && s_Coroutines.Contains(co) && !Step(co))
                {
                    s_Coroutines.Remove(co);
                }
            }
        }

        // ---- finding and instantiating ----

        internal static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in s_Objects)
            {
                if (!go.activeInHierarchy || go.hideFlags != HideFlags.None || go.name != parts[parts.Length - 1])
                {
                    continue;
                }
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--)
                {
                    t = t.parent;
                }
                if (i < 0 && (!rooted || t.parent == null))
                {
                    return go;
                }
            }
            return null;
        }

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            s_Building++;
            GameObject copy;
            try
            {
                copy = source.m_Bundle != null ? source.m_Bundle.Build(source.name) : Clone(source, null, new Dictionary<object, object>());
                copy.name = source.name + "(Clone)";
            }
            finally
            {
                s_Building--;
            }
            ActiveChanged(copy, false);
            if (original is Component)
            {
                return copy.GetComponent(original.GetType());
            }
            return copy;
        }

        private static GameObject Clone(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.SetParent(parent, false);
            foreach (Component c in source.m_Components)
            {
                if (!(c is Transform))
                {
                    map[c] = copy.AddComponent(c.GetType());
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            if (parent == null)
            {
                foreach (KeyValuePair<object, object> pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                    {
                        foreach (FieldInfo f in SerializedFields(pair.Key.GetType()))
                        {
                            object value = f.GetValue(pair.Key);
                            object mapped;
                            // Field values are copied as they are, so a list or array field ends
                            // up as one instance shared by the original and the copy, where Unity
                            // gives the copy its own serialized copy. Only references into the
                            // cloned tree are redirected to their copies.
                            f.SetValue(pair.Value, value != null && map.TryGetValue(value, out mapped) ? mapped : value);
                        }
                    }
                }
            }
            return copy;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        // ---- input ----

        /// <summary>Taps the active object of that name: pointer-down, then click; else the GUI.Button of that label.</summary>
        public static bool Tap(string name)
        {
            GameObject go = Find(name);
            if (go == null)
            {
                s_GuiTap = name;
                RunFrame();
                return false;
            }
            PointerEventData data = new PointerEventData(null);
            data.position = data.pressPosition = Vector2.zero;
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
            // No pointer-up is sent between pointer-down and click, unlike Unity's input module,
            // which raises pointer-up before the click.
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(data));
            return true;
        }

        /// <summary>Drags the ScrollRect on that object to a horizontal position, then lets go.</summary>
        public static bool Scroll(string name, float x)
        {
            GameObject go = Find(name);
            ScrollRect rect = go == null ? null : go.GetComponent<ScrollRect>();
            if (rect == null)
            {
                return false;
            }
            PointerEventData data = new PointerEventData(null);
            data.pressPosition = Vector2.zero;
            data.position = new Vector2(x > rect.horizontalNormalizedPosition ? -100 : 100, 0);
            s_Dragging = true;
            // Only begin-drag and end-drag are sent, with the position set in between. Unity also
            // sends drag events for each move between them.
            Send<IBeginDragHandler>(go, h => h.OnBeginDrag(data));
            rect.horizontalNormalizedPosition = x;
            s_Dragging = false;
            Send<IEndDragHandler>(go, h => h.OnEndDrag(data));
            return true;
        }

        private static void Send<T>(GameObject go, Action<T> deliver)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>();
                if (handlers.Length > 0)
                {
                    foreach (T h in handlers)
                    {
                        Guard(() => deliver(h));
                    }
                    return;
                }
            }
        }

        // ---- printing ----

        /// <summary>The active objects as an indented tree: name, position, text, sprite, fill, interactable.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in s_Objects)
            {
                if (go.transform.parent == null)
                {
                    Show(go.transform, 0, sb);
                }
            }
            return sb.ToString();
        }

        private static void Show(Transform t, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!go.activeSelf || go.hideFlags != HideFlags.None)
            {
                return;
            }
            Vector3 p = t.position;
            sb.Append(' ', depth * 2).Append(go.name).Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                sb.Append(" text=\"").Append(text.text).Append('"');
            }
            Image image = go.GetComponent<Image>();
            if (image != null)
            {
                sb.Append(" sprite=").Append(image.sprite == null ? "none" : image.sprite.name);
                sb.Append(string.Format(CultureInfo.InvariantCulture, " fill={0:0.##}", image.fillAmount));
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                sb.Append(" interactable=").Append(button.interactable);
            }
            sb.AppendLine();
            foreach (Transform child in t.m_Children)
            {
                Show(child, depth + 1, sb);
            }
        }
    }
}
