// Stand-in for the part of the Unity engine that runs a loaded scene: the messages (Awake,
// OnEnable, Start, Update, OnGUI, OnDisable), coroutines, Invoke, Instantiate and Destroy.
// The host program and the tests build the scene and call Step once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string name, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly Dictionary<MonoBehaviour, int> creation = new Dictionary<MonoBehaviour, int>();
        static int suspended;

        /// <summary>Script execution order: lower runs first; types not named run at 0.</summary>
        public static readonly Dictionary<Type, int> ExecutionOrder = new Dictionary<Type, int>();

        /// <summary>Clears the scene and the clock, as a new play session would.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); routines.Clear(); invokes.Clear(); doomed.Clear(); creation.Clear();
            ExecutionOrder.Clear();
            suspended = 0;
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            GUI.Reset(); Input.Reset(); TouchScreenKeyboard.current = null; Resources.registered.Clear();
        }

        /// <summary>While the scene is being built no message is sent; EndLoad wakes it as Unity does on load.</summary>
        public static void BeginLoad() => suspended++;
        public static void EndLoad()
        {
            suspended--;
            foreach (var b in Sorted(behaviours.ToList())) Refresh(b);
        }

        /// <summary>A prefab: an object outside the scene that Instantiate copies.</summary>
        public static GameObject NewPrefab(string name) => new GameObject(name) { isPrefab = true };

        internal static void Register(GameObject g) => objects.Add(g);

        internal static void Add(MonoBehaviour b)
        {
            creation[b] = creation.Count;
            behaviours.Add(b);
            if (suspended == 0) Refresh(b);
        }

        static bool InScene(GameObject g)
        {
            var t = g.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.isPrefab;
        }

        internal static IEnumerable<GameObject> Subtree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToList())
                foreach (var d in Subtree(c.gameObject)) yield return d;
        }

        /// <summary>
        /// Behaviours with the same ExecutionOrder value run in creation order here, an order Unity
        /// does not promise.
        /// </summary>
        static List<MonoBehaviour> Sorted(IEnumerable<MonoBehaviour> list) =>
            list.OrderBy(b => ExecutionOrder.TryGetValue(b.GetType(), out var o) ? o : 0).ThenBy(b => creation[b]).ToList();

        /// <summary>Sends Awake and OnEnable, or OnDisable, when a behaviour comes to life or leaves it.</summary>
        internal static void Refresh(MonoBehaviour b)
        {
            // Here a behaviour must be enabled before Awake is sent. Unity also sends Awake to a
            // disabled script on an active object and holds back only OnEnable.
            bool live = suspended == 0 && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && InScene(b.gameObject);
            if (live == b.live) return;
            b.live = live;
            if (live)
            {
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                Call(b, "OnEnable");
            }
            else
            {
                Call(b, "OnDisable");
                // Switching the behaviour off through enabled also ends its coroutines here. In
                // Unity, only deactivating its object or destroying it stops them.
                routines.RemoveAll(r => r.owner == b);
            }
        }

        internal static void FillSerializedFields(Component c)
        {
            if (!(c is MonoBehaviour)) return;
            foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(x => x.Name == name).ToList();
                m = (hasArg ? found.FirstOrDefault(x => x.GetParameters().Length == 1) : null)
                    ?? found.FirstOrDefault(x => x.GetParameters().Length == 0);
            }
            return methods[(type, name, hasArg)] = m;
        }

        /// <summary>Calls a message by name, public or private; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null, bool hasArg = false)
        {
            var m = Find(b.GetType(), name, hasArg);
            if (m == null || b.destroyed) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.gameObject.name + "' is inactive!");
                return co;
            }
            if (Advance(co)) routines.Add(co);
            return co;
        }

        static bool Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) return false;
            }
            catch (Exception e) { Debug.LogException(e); return false; }
            co.waitFor = co.routine.Current;
            co.frame = Time.frameCount;
            if (co.waitFor is WaitForSeconds w) w.until = Time.time + w.seconds;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in routines.ToList())
            {
                if (!routines.Contains(co)) continue;
                // Here a yielded Coroutine falls to the last case and resumes the next frame, like
                // any other value. Unity waits for a yielded Coroutine to finish first.
                bool due = co.waitFor switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds w => !endOfFrame && Time.time >= w.until,
                    WWW www => !endOfFrame && www.isDone,
                    _ => !endOfFrame && Time.frameCount > co.frame,
                };
                if (due && !Advance(co)) routines.Remove(co);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string name, float time, float rate) =>
            invokes.Add((owner, name, Time.time + time, rate));

        internal static void CancelInvoke(MonoBehaviour owner, string name) =>
            invokes.RemoveAll(i => i.owner == owner && i.name == name);

        static void RunInvokes()
        {
            foreach (var i in invokes.ToList())
            {
                if (i.at > Time.time || !invokes.Remove(i)) continue;
                if (i.owner.destroyed) continue;
                if (i.rate >= 0) invokes.Add((i.owner, i.name, Math.Max(i.at + i.rate, Time.time + 1e-6f), i.rate));
                Call(i.owner, i.name);
            }
        }

        internal static Object Clone(Object original, Vector3? position)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            suspended++;
            var copy = CloneTree(src, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            suspended--;
            foreach (var g in Subtree(copy))
                foreach (var b in g.components.OfType<MonoBehaviour>()) Refresh(b);
            return map[original];
        }

        static GameObject CloneTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name, where Unity adds "(Clone)" to the name of the
            // copied root.
            var n = new GameObject(g.name, parent) { tag = g.tag };
            n.SetActive(g.activeSelf);
            n.transform.localPosition = g.transform.localPosition;
            n.transform.localScale = g.transform.localScale;
            map[g] = n; map[g.transform] = n.transform;
            foreach (var c in g.components.Where(c => !(c is Transform)))
            {
                var c2 = (Component)Activator.CreateInstance(c.GetType());
                c2.gameObject = n;
                n.components.Add(c2);
                map[c] = c2;
                if (c2 is MonoBehaviour b) Add(b);
            }
            foreach (var child in g.transform.children) CloneTree(child.gameObject, n.transform, map);
            return n;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            object Remap(object v) => v is Object o && map.TryGetValue(o, out var m) ? m : v;
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null && from is MonoBehaviour) continue;
                    var v = f.GetValue(from);
                    if (v is Array a)
                    {
                        var copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i)), i);
                        v = copy;
                    }
                    else if (v is IList list && f.FieldType.IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(f.FieldType);
                        foreach (var e in list) copy.Add(Remap(e));
                        v = copy;
                    }
                    // Only arrays and generic lists get new containers. Any other value is set as
                    // it stands, so an object of a plain class is shared by the original and the
                    // clone. Unity gives the clone its own copy of a serializable one.
                    f.SetValue(to, Remap(v));
                }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                var tree = Subtree(g).ToList();
                foreach (var b in tree.SelectMany(x => x.components.OfType<MonoBehaviour>())) Kill(b);
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    objects.Remove(x);
                    foreach (var c in x.components) c.destroyed = true;
                }
                g.transform.SetParent(null);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) Kill(b);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            if (obj is MonoBehaviour || obj is GameObject)
            {
                behaviours.RemoveAll(b => b.destroyed);
                invokes.RemoveAll(i => i.owner.destroyed);
            }
        }

        static void Kill(MonoBehaviour b)
        {
            // Only OnDisable is sent here. Unity follows it with OnDestroy for a behaviour that
            // had been awoken.
            if (b.live) { b.live = false; Call(b, "OnDisable"); }
            b.destroyed = true;
            routines.RemoveAll(r => r.owner == b);
        }

        /// <summary>One frame: Start, Update, Invoke, coroutines, OnGUI, end of frame, then destruction.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            // Sorted once a frame; each pass takes the behaviours that qualify as it begins.
            var ordered = Sorted(behaviours);
            foreach (var b in ordered.Where(b => b.live && !b.started).ToList())
                if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (var b in ordered.Where(b => b.live && b.started).ToList())
                if (b.live) Call(b, "Update");
            RunInvokes();
            RunCoroutines(false);
            GUI.BeginFrame();
            // OnGUI is called once a frame here. Unity calls it once for each GUI event, at least
            // a layout pass and a repaint.
            foreach (var b in ordered.Where(b => b.live && b.started).ToList())
                if (b.live) Call(b, "OnGUI");
            GUI.EndFrame();
            RunCoroutines(true);
            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            Input.EndFrame();
        }

        /// <summary>Every live object in the scene, for the host's screen.</summary>
        public static IEnumerable<GameObject> ActiveObjects => objects.Where(g => g.activeInHierarchy && InScene(g)).ToList();
    }
}
