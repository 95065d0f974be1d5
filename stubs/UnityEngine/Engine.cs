// Stand-in for the Unity engine's native core (Unity engine): the scene roots, component life cycle (Awake,
// OnEnable, Start, OnDisable, OnDestroy), the player loop (FixedUpdate, Update, coroutines, Invoke, LateUpdate,
// end of frame, deferred Destroy), message calls by reflection, Find, and Instantiate's hierarchy cloning.
// One frame advances game time by Time.FrameStep (1/30 s) and then sleeps a few real milliseconds so that the
// app's own threads (downloads) make progress.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.StandIn;

namespace UnityEngine
{
    internal static class Engine
    {
        internal sealed class Invocation
        {
            public readonly MonoBehaviour Owner;
            public readonly string Method;
            public float Time;
            public readonly float Rate;

            public Invocation(MonoBehaviour owner, string method, float time, float rate)
            {
                Owner = owner; Method = method; Time = time; Rate = rate;
            }
        }

        internal const int ThreadPauseMs = 4;

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> s_Invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static bool s_Loading;   // a scene is being filled: Awake waits until it is complete

        internal static void Reset()
        {
            foreach (GameObject go in s_Roots.ToArray())
                if (IsAlive(go)) DestroyNow(go);
            s_Roots.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_Loading = false;
        }

        static bool IsAlive(Object o) { return Object.IsAlive(o); }

        internal static void AddRoot(GameObject go)
        {
            if (!s_Roots.Contains(go)) s_Roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_Roots.Remove(go);
        }

        // ---- components ----
        internal static Component AddComponent(GameObject go, Type type)
        {
            // Unity reports use of a destroyed object with MissingReferenceException; this stub
            // throws NullReferenceException instead.
            if (!IsAlive(go)) throw new NullReferenceException("AddComponent on a destroyed GameObject");
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent: '" + type + "' is not a concrete component type");
                return null;
            }
            if (type == typeof(Transform)) return go.m_Transform;
            if (type == typeof(RectTransform)) return ToRectTransform(go);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.FindLocal(t) == null) AddComponent(go, t);
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (Exception e) when (e is TargetInvocationException || e is MissingMethodException)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour) Serial.FillDefaults(c, 0);
            if (go.m_Placeholder) Placeholders.FillReferences(c, s_Loading);
            if (go.activeInHierarchy && !s_Loading) Enable(c);
            return c;
        }

        internal static Component AddBlank(GameObject go, Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface) return null;
            return AddComponent(go, type);
        }

        static RectTransform ToRectTransform(GameObject go)
        {
            Transform old = go.m_Transform;
            RectTransform rt = old as RectTransform;
            if (rt != null) return rt;
            rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_Parent = old.m_Parent;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform c in rt.m_Children) c.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            go.m_Components[go.m_Components.IndexOf(old)] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        // Awake (once) and OnEnable for one component of an object active in the hierarchy.
        static void Enable(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Messages.Call(c, "Awake");
            }
            if (c.m_Destroyed || !c.m_GameObject.activeInHierarchy) return;
            Behaviour b = c as Behaviour;
            if (b != null && !b.m_Enabled) return;
            if (c.m_Live) return;
            c.m_Live = true;
            Messages.Call(c, "OnEnable");
        }

        static void Disable(Component c)
        {
            if (c.m_Live)
            {
                c.m_Live = false;
                Messages.Call(c, "OnDisable");
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null) mb.StopAllCoroutines();
        }

        internal static void Activate(GameObject go)
        {
            if (s_Loading || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || !go.activeInHierarchy) continue;
                Enable(c);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Activate(child.m_GameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (!c.m_Destroyed) Disable(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
        }

        // ---- destroy ----
        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (!IsAlive(obj)) return;
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                Transform t = go.m_Transform;
                if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
                else RemoveRoot(go);
            }
            else if (comp != null)
            {
                if (comp is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    return;
                }
                Disable(comp);
                if (comp.m_Awoken) Messages.Call(comp, "OnDestroy");
                comp.m_Destroyed = true;
                comp.m_GameObject.m_Components.Remove(comp);
                ForgetOwner(comp);
            }
            else obj.m_Destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyTree(child.m_GameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null) mb.StopAllCoroutines();
                if (c.m_Awoken) Messages.Call(c, "OnDestroy");
                c.m_Destroyed = true;
                ForgetOwner(c);
            }
            go.m_Destroyed = true;
        }

        static void ForgetOwner(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null) return;
            mb.StopAllCoroutines();
            s_Invokes.RemoveAll(i => i.Owner == mb);
        }

        // ---- lookups ----
        internal static IEnumerable<GameObject> AllSceneObjects(bool includeInactive)
        {
            foreach (GameObject root in s_Roots.ToArray())
                foreach (GameObject go in Subtree(root, includeInactive))
                    yield return go;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject go, bool includeInactive)
        {
            if (!IsAlive(go) || (!includeInactive && !go.m_ActiveSelf)) yield break;
            yield return go;
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                foreach (GameObject g in Subtree(child.m_GameObject, includeInactive))
                    yield return g;
        }

        internal static IEnumerable<Object> FindObjects(Type type, bool activeOnly)
        {
            foreach (GameObject go in AllSceneObjects(!activeOnly))
            {
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // GameObject.Find: "A/B/C" takes A among the active scene roots (strict) and the rest through Transform.Find;
        // a bare name searches every active object.
        internal static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in AllSceneObjects(false))
                    if (go.name == name) return go;
                return null;
            }
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            foreach (GameObject root in s_Roots.ToArray())
            {
                if (!IsAlive(root) || !root.m_ActiveSelf || root.name != first) continue;
                Transform t = slash < 0 ? root.m_Transform : root.m_Transform.Find(path.Substring(slash + 1));
                if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }

        // ---- the player loop ----
        internal static void Frame()
        {
            Time.Advance();
            Input.NextFrame();
            SceneManagement.SceneManager.RunPending();
            // Start runs only after this loop, and FixedUpdate needs m_Started, so a component
            // gets no FixedUpdate in its first frame here; in Unity, Start comes before the first
            // FixedUpdate.
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                foreach (Component c in Live())
                    if (c.m_Started && IsRunning(c)) Messages.CallIfAny(c, "FixedUpdate");
                Physics.Step();
                Time.s_InFixed = false;
                Resume(Coroutine.Wait.Fixed);
            }
            foreach (Component c in Live())
            {
                if (c.m_Started || !IsRunning(c)) continue;
                c.m_Started = true;
                object r = Messages.CallIfAny(c, "Start");
                if (r is IEnumerator && c is MonoBehaviour && !c.m_Destroyed) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            foreach (Component c in Live())
                if (c.m_Started && IsRunning(c)) Messages.CallIfAny(c, "Update");
            RunInvokes();
            Resume(Coroutine.Wait.Frame);
            foreach (Component c in Live())
                if (c.m_Started && IsRunning(c)) Messages.CallIfAny(c, "LateUpdate");
            // Unity renders between LateUpdate and the end of frame and sends messages such as
            // OnGUI and OnPreRender there; this loop has no such step.
            Resume(Coroutine.Wait.EndOfFrame);
            RunDestroys();
            Thread.Sleep(ThreadPauseMs);
        }

        static bool IsRunning(Component c)
        {
            if (c.m_Destroyed || !c.m_Live) return false;
            return c.m_GameObject.activeInHierarchy;
        }

        static List<Component> Live()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in AllSceneObjects(false))
                foreach (Component c in go.m_Components)
                    if (c.m_Live && !c.m_Destroyed) list.Add(c);
            return list;
        }

        static void Resume(Coroutine.Wait phase)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (co.Ready(phase)) co.Step();
        }

        static void RunInvokes()
        {
            foreach (Invocation inv in s_Invokes.ToArray())
            {
                if (inv.Time > Time.time || !s_Invokes.Contains(inv)) continue;
                if (!IsAlive(inv.Owner)) { s_Invokes.Remove(inv); continue; }
                if (inv.Rate > 0f) inv.Time += inv.Rate;
                else s_Invokes.Remove(inv);
                Messages.Invoke(inv.Owner, inv.Method, null, false);
            }
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> p in s_PendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                s_PendingDestroy.Remove(p);
                DestroyNow(p.Key);
            }
        }
    }

    // Calls script methods by name, as Unity's messages do (public or not, declared anywhere in the class chain).
    internal static class Messages
    {
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (s_Cache.TryGetValue(key, out m)) return m;
            for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition || mi.GetParameters().Length > 1) continue;
                    if (m == null || mi.GetParameters().Length < m.GetParameters().Length) m = mi;
                }
            }
            s_Cache[key] = m;
            return m;
        }

        internal static object Call(Component c, string name) { return Invoke(c, name, null, false); }

        internal static object CallIfAny(Component c, string name)
        {
            return Find(c.GetType(), name) == null ? null : Invoke(c, name, null, false);
        }

        // Calls c.name(arg) (or c.name() when the method takes no argument); logs what the script throws.
        internal static object Invoke(Component c, string name, object arg, bool hasArg)
        {
            MethodInfo m = hasArg ? FindFor(c.GetType(), name, arg) : Find(c.GetType(), name);
            if (m == null) return null;
            return InvokeMethod(c, m, arg);
        }

        static MethodInfo FindFor(Type type, string name, object arg)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = mi.GetParameters();
                    if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return mi;
                }
            return Find(type, name);
        }

        static object InvokeMethod(Component c, MethodInfo m, object arg)
        {
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                if (arg != null && !pt.IsInstanceOfType(arg))
                {
                    try { arg = Convert.ChangeType(arg, pt, System.Globalization.CultureInfo.InvariantCulture); }
                    catch (Exception) { Debug.LogError("Failed to call function " + m.Name + " of class " + c.GetType().Name + ": wrong argument"); return null; }
                }
                if (arg == null && pt.IsValueType) arg = Activator.CreateInstance(pt);
                args = new object[] { arg };
            }
            try
            {
                return m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        // SendMessage to every component of one object; true if any had the method.
        internal static bool Send(GameObject go, string name, object arg, bool hasArg)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed) continue;
                MethodInfo m = FindFor(c.GetType(), name, arg);
                if (m == null) continue;
                any = true;
                object r = InvokeMethod(c, m, arg);
                if (r is IEnumerator && c is MonoBehaviour && !c.m_Destroyed) ((MonoBehaviour)c).StartCoroutine((IEnumerator)r);
            }
            return any;
        }
    }
}
