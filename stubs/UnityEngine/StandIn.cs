// Stand-in hooks of the engine stand-in (no Unity counterpart; namespace UnityEngine.StandIn): the screen and
// typing contracts that widgets implement, the placeholder factory for missing art, and the host API (Player)
// through which the start program and the tests boot a scene, run frames and act as the user.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace UnityEngine.StandIn
{
    // What `tree` prints for a widget (label text, slider/toggle/input value, texture or sprite name).
    public interface IShowsOnScreen
    {
        string ScreenText { get; }
    }

    // `type PATH TEXT`: sets an input's value and fires its change/submit callbacks as typing would.
    public interface ITypeable
    {
        void TypeText(string text);
    }

    // Blank placeholders for missing art: prefabs, scene objects and assets that are not here.
    public static class Placeholders
    {
        static int s_FillDepth;

        // A blank asset of the given type: GameObject -> a placeholder prefab (in no scene); a component type ->
        // that component on a placeholder prefab; other types -> a blank instance named `name`.
        public static Object Create(Type type, string name)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return Prefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(name).GetComponent(type);
            if (type.IsAbstract) type = Concrete(type);
            if (type == null) return null;
            Object o = (Object)Activator.CreateInstance(type, true);
            o.m_Name = name ?? "";
            return o;
        }

        public static bool IsPlaceholder(GameObject go)
        {
            return go != null && go.m_Placeholder;
        }

        // The plainest concrete asset type for an abstract one (e.g. Texture -> Texture2D).
        static Type Concrete(Type type)
        {
            Type best = null;
            foreach (Type t in type.Assembly.GetTypes())
            {
                if (t.IsAbstract || !type.IsAssignableFrom(t) || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) continue;
                if (best == null || t.Name.Length < best.Name.Length || (t.Name.Length == best.Name.Length && string.CompareOrdinal(t.Name, best.Name) < 0)) best = t;
            }
            return best;
        }

        internal static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name, true);
            go.m_Placeholder = true;
            return go;
        }

        // A placeholder prefab that holds the app's scripts its description names, one line an object:
        // "[child/path:] Class Class ... [field=path|path]" (no path: the prefab's root; "inactive": the object starts hidden;
        // "only": of the app's scripts it holds those named and no other, so a lookup of another finds none; "alpha=N": its widget's
        // alpha, as the prefab saved it). Missing art stays blank; the scripts a view
        // carries are data the app's jobs need (src/Resources/NAME.prefab, or a bundle line "asset: ...").
        internal static GameObject Prefab(string name, IEnumerable<string> description)
        {
            GameObject go = Prefab(name);
            foreach (string raw in description)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#') continue;
                Transform t = go.m_Transform;
                int colon = line.IndexOf(':');
                if (colon >= 0)
                {
                    t = t.Find(line.Substring(0, colon).Trim());
                    line = line.Substring(colon + 1);
                }
                foreach (string cls in line.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (cls == "inactive")
                    {
                        t.m_GameObject.SetActive(false);
                        continue;
                    }
                    if (cls == "only")
                    {
                        t.m_GameObject.m_OnlyNamed = true;
                        continue;
                    }
                    if (cls.StartsWith("alpha="))
                    {
                        ((UIRect)t.m_GameObject.GetComponent(typeof(UIRect))).alpha = float.Parse(cls.Substring(6), CultureInfo.InvariantCulture);
                        continue;
                    }
                    int eq = cls.IndexOf('=');
                    if (eq > 0)
                    {
                        FillArray(t, cls.Substring(0, eq), cls.Substring(eq + 1).Split('|'));
                        continue;
                    }
                    Type type = ScriptType(cls);
                    if (type == null) Debug.LogError("Prefab '" + name + "': no component class '" + cls + "'");
                    else if (t.m_GameObject.FindLocal(type) == null) t.m_GameObject.AddComponent(type);
                }
            }
            return go;
        }

        // "field=path|path|...": an array field of the object's scripts lists these children, as the prefab's inspector
        // does (each a GameObject, or the element type's component on it).
        static void FillArray(Transform t, string field, string[] paths)
        {
            foreach (Component c in t.m_GameObject.m_Components.ToArray())
                foreach (FieldInfo f in Serial.SerializedFields(c.GetType()))
                {
                    if (f.Name != field || !f.FieldType.IsArray) continue;
                    Type e = f.FieldType.GetElementType();
                    Array a = Array.CreateInstance(e, paths.Length);
                    for (int i = 0; i < paths.Length; i++)
                    {
                        GameObject go = t.Find(paths[i]).m_GameObject;
                        a.SetValue(e == typeof(GameObject) ? (object)go : go.GetComponent(e), i);
                    }
                    f.SetValue(c, a);
                }
        }

        // A component class by name: the app's own first, then the stand-ins'.
        static Type ScriptType(string name)
        {
            Type found = null;
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic) continue;
                Type t = a.GetType(name, false);
                if (t == null || !typeof(Component).IsAssignableFrom(t)) continue;
                if (a != typeof(Object).Assembly) return t;
                found = t;
            }
            return found;
        }

        // A blank child under a placeholder (what its prefab or scene would have held under that name).
        internal static Transform Child(Transform parent, string name)
        {
            GameObject go = new GameObject(name, parent.m_GameObject.m_IsAsset);
            go.m_Placeholder = true;
            if (parent is RectTransform) go.AddComponent<RectTransform>();
            go.m_Transform.SetParent(parent, false);
            return go.m_Transform;
        }

        internal static readonly List<Component> s_Pending = new List<Component>();

        // Before Awake of a component on a placeholder: each serialized UnityEngine.Object field that is still null
        // gets a blank one (GameObject -> a child named after the field; a component -> that component on such a
        // child; other assets -> Create). A scene's reference to one of the app's own scripts is taken to mean
        // the instance of it that the scene holds, if it holds one; so while a scene is being filled, this waits
        // until all of the scene's objects are there (FillPending).
        internal static void FillReferences(Component c, bool later)
        {
            if (later && s_FillDepth == 0)
            {
                s_Pending.Add(c);
                return;
            }
            if (s_FillDepth > 3) return;
            s_FillDepth++;
            try
            {
                foreach (FieldInfo f in Serial.SerializedFields(c.GetType()))
                {
                    Type ft = f.FieldType;
                    if (!typeof(Object).IsAssignableFrom(ft) || !ReferenceEquals(f.GetValue(c), null)) continue;
                    Object v = null;
                    if (ft == typeof(GameObject)) v = c.transform.Find(f.Name).m_GameObject;
                    else if (typeof(Component).IsAssignableFrom(ft))
                    {
                        if (ft.Assembly != typeof(Object).Assembly && !c.m_GameObject.m_IsAsset)
                            foreach (Object o in Engine.FindObjects(ft, false)) { v = o; break; }
                        if (ReferenceEquals(v, null)) v = c.transform.Find(f.Name).m_GameObject.GetComponent(ft);
                    }
                    else v = Create(ft, f.Name);
                    if (!ReferenceEquals(v, null)) f.SetValue(c, v);
                }
            }
            finally
            {
                s_FillDepth--;
            }
        }

        internal static void FillPending()
        {
            for (int i = 0; i < s_Pending.Count; i++)
                if (!s_Pending[i].m_Destroyed) FillReferences(s_Pending[i], false);
            s_Pending.Clear();
        }
    }

    // The host: what the start program and the tests drive. One game per process; Reset starts clean.
    public static class Player
    {
        // Fills a scene by name with its root objects and start classes (set by the start's scene table).
        public static Action<string> SceneFiller;

        // The scene names in build order (for LoadScene(index) and loadedLevel).
        public static string[] SceneNames = new string[0];

        public static float FrameStep { get { return Time.FrameStep; } }

        public static void Reset()
        {
            Engine.Reset();
            Resources.Reset();
            Placeholders.s_Pending.Clear();
            UnityEngine.SceneManagement.SceneManager.Reset();
            Input.Reset();
            Time.Reset();
        }

        // Loads the scene and runs its first frame.
        public static void Boot(string sceneName)
        {
            if (UnityEngine.SceneManagement.SceneManager.Known(sceneName)) UnityEngine.SceneManagement.SceneManager.Load(sceneName);
            Frame();
        }

        // A placeholder scene object at PATH (roots and children are created as needed) holding the given classes.
        public static GameObject SceneObject(string path, params Type[] components)
        {
            string[] parts = path.Split('/');
            GameObject root = null;
            foreach (GameObject go in Engine.s_Roots)
                if (go.name == parts[0] && !go.m_DontDestroy && Object.IsAlive(go)) { root = go; break; }
            if (root == null)
            {
                root = new GameObject(parts[0], false);
                root.m_Placeholder = true;
            }
            Transform t = parts.Length > 1 ? root.m_Transform.Find(path.Substring(parts[0].Length + 1)) : root.m_Transform;
            foreach (Type type in components)
                if (t.m_GameObject.FindLocal(type) == null) t.m_GameObject.AddComponent(type);
            return t.m_GameObject;
        }

        // What the clips of a scene animator's controller key when its bool PARAMETER is set (art that is not here):
        // KEY is applied with each value the scripts set, e.g. a button's collider that only its "out" state enables.
        public static void Keys(Animator animator, string parameter, Action<bool> key)
        {
            animator.m_Keys += (name, value) => { if (name == parameter) key(value); };
        }

        public static void Frame() { Engine.Frame(); }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Engine.Frame();
        }

        // Runs frames until `seconds` of game time have passed.
        public static void Wait(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / Time.FrameStep - 1e-3));
        }

        // The active object at PATH as the screen shows it: the user touches only what is there, so unlike
        // GameObject.Find this makes no placeholder children. Null when there is none.
        public static GameObject Find(string path)
        {
            GameObject found = null;
            if (path.IndexOf('/') < 0) found = Engine.Find(path);
            else
            {
                string[] parts = path.TrimStart('/').Split('/');
                foreach (GameObject root in Engine.s_Roots.ToArray())
                {
                    if (!root.m_ActiveSelf || root.name != parts[0] || !Object.IsAlive(root)) continue;
                    Transform t = root.m_Transform;
                    for (int i = 1; i < parts.Length && t != null; i++)
                    {
                        // "NAME#N": the N-th active child of that name (objects a script makes often share one).
                        int hash = parts[i].LastIndexOf('#'), n;
                        string name = parts[i];
                        if (hash < 0 || !int.TryParse(name.Substring(hash + 1), out n)) n = 1;
                        else name = name.Substring(0, hash);
                        Transform next = null;
                        foreach (Transform c in t.m_Children)
                            if (c.m_GameObject.m_ActiveSelf && c.m_GameObject.name == name && --n == 0) { next = c; break; }
                        t = next;
                    }
                    if (t != null) { found = t.m_GameObject; break; }
                }
            }
            return found;
        }

        static GameObject Target(string path)
        {
            GameObject go = Find(path);
            if (go == null) Debug.Log("[host] no active object '" + path + "'");
            return go;
        }

        // The object at PATH that a finger touches: a placeholder's art holds the collider that the touch hits.
        static GameObject Touched(string path)
        {
            GameObject go = Target(path);
            if (go != null && go.m_Placeholder && go.FindLocal(typeof(Collider)) == null) go.AddComponent<BoxCollider>();
            return go;
        }

        // A finger taps the object at PATH: press (one frame), release and click (the next frame): NGUI's OnPress
        // and OnClick, the EventSystems pointer handlers, and OnMouseDown/Up when it has a collider.
        // PATH "X,Y" taps that point of the screen (pixels from the bottom left), touching no object.
        public static bool Tap(string path)
        {
            string[] xy = path.Split(',');
            float x, y;
            if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
            {
                Input.QueueTap(null, new Vector3(x, y, 0f));
                Frames(2);
                return true;
            }
            GameObject go = Touched(path);
            if (go == null) return false;
            Camera cam = Camera.main;
            Vector3 point = cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Input.QueueTap(go, point);
            // NGUI's camera sees its UI over the world: a tap on a world object lands, for NGUI, on a UI collider
            // that covers the screen, if one is shown; a camera's raycast still hits the object tapped.
            GameObject ui = UIRoot.IsUI(go.transform) ? go : UIRoot.ScreenCover() ?? go;
            bool collider = false, uiCollider = false;
            foreach (Component c in go.FindAllLocal(typeof(Collider))) collider |= ((Collider)c).enabled;
            foreach (Component c in ui.FindAllLocal(typeof(Collider))) uiCollider |= ((Collider)c).enabled;
            // NGUI's messages reach only what its camera's ray hits: an object with an enabled collider.
            if (uiCollider) Messages.Send(ui, "OnPress", true, true);
            Pointer(go, "IPointerDownHandler", "OnPointerDown", point);
            if (collider) Messages.Send(go, "OnMouseDown", null, false);
            Frame();
            if (uiCollider) Messages.Send(ui, "OnPress", false, true);
            Pointer(go, "IPointerUpHandler", "OnPointerUp", point);
            if (collider)
            {
                Messages.Send(go, "OnMouseUp", null, false);
                Messages.Send(go, "OnMouseUpAsButton", null, false);
            }
            if (uiCollider) Messages.Send(ui, "OnClick", null, false);
            Pointer(go, "IPointerClickHandler", "OnPointerClick", point);
            Frame();
            return true;
        }

        // A finger presses the object at PATH, holds it while moving onto the object at TO over SECONDS, and lifts
        // there; Physics.Raycast hits the pressed object meanwhile.
        public static bool Drag(string path, string to, float seconds)
        {
            GameObject go = Touched(path), onto = Target(to);
            Camera cam = Camera.main;
            if (go == null || onto == null || cam == null) return false;
            Vector3 by = cam.WorldToScreenPoint(onto.transform.position) - cam.WorldToScreenPoint(go.transform.position);
            return Drag(path, by.x, by.y, seconds);
        }

        // A drag by DX, DY pixels of the screen (right, up) from where the object at PATH shows.
        public static bool Drag(string path, float dx, float dy, float seconds)
        {
            GameObject go = Touched(path);
            Camera cam = Camera.main;
            if (go == null || cam == null) return false;
            Vector3 from = cam.WorldToScreenPoint(go.transform.position);
            int frames = Math.Max(1, (int)Math.Ceiling(seconds / Time.FrameStep - 1e-3));
            Input.QueueDrag(go, from, from + new Vector3(dx, dy, 0f), frames);
            Frames(frames + 2);
            return true;
        }

        // A finger holds the object at PATH for SECONDS, then lifts: NGUI's OnPress true, then false. Held for NGUI's
        // hold delay (a second) or more, it is a long press (OnLongPress), and lifting the finger makes no click.
        public static bool Press(string path, float seconds)
        {
            GameObject go = Touched(path);
            if (go == null) return false;
            Messages.Send(go, "OnPress", true, true);
            Wait(Math.Min(seconds, 1f));
            if (seconds >= 1f) Messages.Send(go, "OnLongPress", null, false);
            Wait(seconds - 1f);
            Messages.Send(go, "OnPress", false, true);
            if (seconds < 1f) Messages.Send(go, "OnClick", null, false);
            Frame();
            return true;
        }

        // UnityEngine.EventSystems pointer handlers on the object's components.
        static void Pointer(GameObject go, string iface, string method, Vector3 point)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                Type it = c.GetType().GetInterface("UnityEngine.EventSystems." + iface);
                if (it == null) continue;
                MethodInfo m = it.GetMethod(method);
                if (m == null || m.GetParameters().Length != 1) continue;
                object data = PointerData(m.GetParameters()[0].ParameterType, go, point);
                try { m.Invoke(c, new[] { data }); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            }
        }

        static object PointerData(Type type, GameObject go, Vector3 point)
        {
            object data = null;
            foreach (ConstructorInfo ci in type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = ci.GetParameters();
                if (ps.Length > 1) continue;
                data = ci.Invoke(ps.Length == 0 ? new object[0] : new object[] { null });
                break;
            }
            if (data == null) return null;
            PropertyInfo pos = type.GetProperty("position");
            if (pos != null && pos.CanWrite && pos.PropertyType == typeof(Vector2)) pos.SetValue(data, new Vector2(point.x, point.y));
            PropertyInfo press = type.GetProperty("pointerPress");
            if (press != null && press.CanWrite && press.PropertyType == typeof(GameObject)) press.SetValue(data, go);
            return data;
        }

        // The user turns the AR camera so that its crosshair (the screen's centre) is on the object at PATH, or, with
        // SHOWS, on the first active object under PATH whose screen shows that text (`tree`'s [text]): a ray through
        // the screen's centre (Physics.Raycast) then hits that object while it is active with an enabled collider.
        public static bool Aim(string path, string shows = null)
        {
            GameObject go = Target(path);
            if (go != null && shows != null && (go = Showing(go, shows)) == null) Debug.Log("[host] nothing under '" + path + "' shows '" + shows + "'");
            Physics.s_Aimed = go;
            if (go == null) return false;
            Camera cam = Camera.main;
            if (cam != null && cam.transform.position != go.transform.position) cam.transform.LookAt(go.transform.position);
            return true;
        }

        static GameObject Showing(GameObject go, string text)
        {
            if (!go.activeInHierarchy) return null;
            foreach (Component c in go.m_Components)
            {
                IShowsOnScreen s = c as IShowsOnScreen;
                Behaviour b = c as Behaviour;
                if (s != null && !c.m_Destroyed && (b == null || b.m_Enabled) && s.ScreenText == text) return go;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                GameObject found = Showing(child.m_GameObject, text);
                if (found != null) return found;
            }
            return null;
        }

        // The user holds the device upright and turns it to the right by DEGREES (left when negative) from where
        // it first faced; its gyroscope reports the attitude.
        public static void Turn(float degrees)
        {
            double h = -degrees * Math.PI / 360, up = Math.PI / 4;
            Input.gyro.m_Attitude = new Quaternion(0f, 0f, (float)Math.Sin(h), (float)Math.Cos(h)) * new Quaternion((float)Math.Sin(up), 0f, 0f, (float)Math.Cos(up));
            Frames(2);
        }

        // A key is down for one frame and up the next.
        public static bool Key(string keyCode)
        {
            KeyCode key;
            if (!Enum.TryParse(keyCode, true, out key))
            {
                Debug.Log("[host] no key '" + keyCode + "'");
                return false;
            }
            Input.QueueKey(key);
            Frames(2);
            return true;
        }

        // Types TEXT into the input at PATH (NGUI UIInput or UI InputField).
        public static bool Type(string path, string text)
        {
            GameObject go = Target(path);
            if (go == null) return false;
            foreach (Component c in go.FindAllLocal(typeof(ITypeable)))
            {
                ((ITypeable)c).TypeText(text);
                return true;
            }
            Debug.Log("[host] '" + path + "' takes no typing");
            return false;
        }

        // A native plugin's message to an object, as UnitySendMessage does.
        public static bool Send(string objectName, string method, string arg)
        {
            GameObject go = Target(objectName);
            if (go == null) return false;
            if (Messages.Send(go, method, arg, true)) return true;
            Debug.Log("[host] '" + objectName + "' has no method " + method);
            return false;
        }

        // The active hierarchy (under PATH, or all scene roots), one object a line, indented, with what its
        // widgets show.
        public static string Tree(string path = null)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(path))
            {
                foreach (GameObject root in Engine.s_Roots.ToArray()) Print(root, 0, sb);
            }
            else
            {
                GameObject go = Target(path);
                if (go != null) Print(go, 0, sb);
            }
            return sb.ToString();
        }

        static void Print(GameObject go, int depth, StringBuilder sb)
        {
            if (!Object.IsAlive(go) || !go.m_ActiveSelf) return;
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.m_Components)
            {
                IShowsOnScreen s = c as IShowsOnScreen;
                Behaviour b = c as Behaviour;
                if (s == null || c.m_Destroyed || (b != null && !b.m_Enabled)) continue;
                string text;
                try { text = s.ScreenText; }
                catch (Exception e) { text = "<" + e.GetType().Name + ">"; }
                if (text == null && c is Renderer) continue;
                sb.Append(" [").Append((text ?? "").Replace("\n", "\\n")).Append(']');
            }
            sb.Append('\n');
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) Print(child.m_GameObject, depth + 1, sb);
        }

        // The app is leaving: OnApplicationQuit to every live script.
        public static void Quit()
        {
            foreach (Object o in Engine.FindObjects(typeof(Component), true))
                Messages.CallIfAny((Component)o, "OnApplicationQuit");
        }
    }
}
