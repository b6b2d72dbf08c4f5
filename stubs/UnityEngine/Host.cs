// Stand-in for the engine's player loop (UnityEngine): the one entry point a host program (the
// example, the tests) uses to build and load scenes, step frames and deliver a player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Game time of one frame, in seconds.</summary>
        public const float Step = 0.02f;
        /// <summary>Builds the named scene's objects; asked by LoadScene and Application.LoadLevel.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Folder of the saved values and Application.dataPath.</summary>
        public static string DataPath = Path.Combine(AppContext.BaseDirectory, "data");
        public static bool QuitRequested { get; set; }
        public static string SceneName { get; private set; }

        internal class Invocation { public MonoBehaviour target; public string method; public float at; }
        internal class Routine
        {
            public MonoBehaviour target; public string method; public IEnumerator steps;
            public float at; public long frame; public bool stopped;
        }

        internal static long frame;
        internal static bool building;
        internal static string pendingScene;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null && o.activeSelf);

        /// <summary>Ends the open scene (every object goes, statics stay) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var o in objects) { o.destroyed = true; o.components.ForEach(c => c.destroyed = true); }
            objects = new List<GameObject>();
            invokes.Clear(); routines.Clear(); destroys.Clear(); touching.Clear();
            SceneName = name;
            building = true;
            try { SceneBuilder(name); }
            finally { building = false; }
            foreach (var root in Roots.ToList()) Enable(root);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0 && !QuitRequested; i--) Frame();
        }

        /// <summary>A click on the named active object: OnMouseDown, OnMouseUp and a UI Button's onClick.</summary>
        public static bool Click(string name)
        {
            var go = GameObject.Find(name);
            bool hit = false;
            if (go != null && go.GetComponent<Collider2D>() is Collider2D c && c.enabled)
            {
                // Only OnMouseDown and OnMouseUp are sent, to an object found by name; Unity picks
                // the collider under the pointer and also sends OnMouseUpAsButton.
                SendAll(go, "OnMouseDown");
                SendAll(go, "OnMouseUp");
                hit = true;
            }
            if (go != null && go.GetComponent<UI.Button>() is UI.Button b)
            {
                b.onClick.Invoke();
                hit = true;
            }
            Tap();
            return hit;
        }

        public static void Tap() { Input.fire1Up = true; Frame(); }
        public static void Press(KeyCode key) { Input.keys.Add(key); Frame(); }

        public static void ApplicationPause(bool pause)
        {
            foreach (var go in objects.Where(o => o.activeInHierarchy).ToList()) SendAll(go, "OnApplicationPause", pause, true);
            Frame();
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Live())
                if (!b.started && Runs(b)) { b.started = true; Send(b, "Start"); }
            // FixedUpdate and the body step run exactly once per frame here, whereas Unity runs
            // FixedUpdate zero or more times a frame on its own fixed timestep.
            foreach (var b in Live()) if (b.started && Runs(b)) Send(b, "FixedUpdate");
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null).ToList())
                body.Simulate();
            foreach (var b in Live()) if (b.started && Runs(b)) Send(b, "Update");

            foreach (var i in invokes.Where(i => Due(i.at)).ToList())
            {
                invokes.Remove(i);
                if (i.target) Call(i.target, i.method, null, false);
            }
            foreach (var r in routines.ToList())
            {
                if (r.stopped || !r.target || !r.target.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                if (r.frame < frame && Due(r.at)) { routines.Remove(r); Advance(r); }
            }
            Triggers();

            foreach (var d in destroys.Where(d => Due(d.at)).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.obj);
            }
            Input.keys.Clear();
            Input.fire1Up = false;
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static bool Due(float at) => Time.time >= at - 1e-4f;
        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
        static IEnumerable<MonoBehaviour> Live() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Advance(Routine r)
        {
            bool more;
            try { more = r.steps.MoveNext(); }
            catch (Exception e) { Report(e, r.target, r.method); return; }
            if (!more || r.stopped) return;
            r.frame = frame;
            // Only WaitForSeconds delays a routine; any other yielded value resumes it on the next
            // frame, even a nested routine, which Unity would wait on until it finishes.
            r.at = r.steps.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        /// <summary>OnEnable to every component in a tree that has just become active.</summary>
        internal static void Enable(GameObject root)
        {
            foreach (var c in Tree(root).Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList())
                if (!(c is Behaviour b) || b.enabled) Send(c, "OnEnable");
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var go = new GameObject(original.name) { active = original.active, layer = original.layer, tag = original.tag };
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            go.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.ShallowCopy();
                if (copy is MonoBehaviour m) m.started = false;
                go.Attach(copy);
            }
            foreach (var child in original.transform.children.ToList()) Clone(child.gameObject, go.transform);
            return go;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                go.components.ForEach(c => c.destroyed = true);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        /// <summary>
        /// Only enter events are sent, and only between enabled BoxCollider2D pairs where one
        /// object has a Rigidbody2D; Unity also sends OnTriggerStay2D and OnTriggerExit2D.
        /// </summary>
        static void Triggers()
        {
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider2D>()
                .Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in live.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var trigger in live.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (!Overlap(body, trigger)) continue;
                    now.Add((body, trigger));
                    if (touching.Contains((body, trigger))) continue;
                    SendAll(trigger.gameObject, "OnTriggerEnter2D", body, true);
                    SendAll(body.gameObject, "OnTriggerEnter2D", trigger, true);
                }
            touching = now;
        }

        /// <summary>
        /// Centres are compared against half the summed scaled sizes, ignoring rotation and
        /// collider offset, which Unity's physics take into account.
        /// </summary>
        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 pa = a.transform.position, pb = b.transform.position, sa = a.transform.lossyScale, sb = b.transform.lossyScale;
            return Math.Abs(pa.x - pb.x) * 2 <= Math.Abs(a.size.x * sa.x) + Math.Abs(b.size.x * sb.x)
                && Math.Abs(pa.y - pb.y) * 2 <= Math.Abs(a.size.y * sa.y) + Math.Abs(b.size.y * sb.y);
        }

        internal static void SendMessage(GameObject go, string name, object arg, bool hasArg, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            if (!SendAll(go, name, arg, hasArg) && options == SendMessageOptions.RequireReceiver)
                Debug.LogWarning("SendMessage " + name + " has no receiver on " + go.name);
        }

        static bool SendAll(GameObject go, string name, object arg = null, bool hasArg = false)
        {
            bool any = false;
            foreach (var c in go.components.ToList()) any |= Send(c, name, arg, hasArg);
            return any;
        }

        internal static bool Send(Component c, string name, object arg = null, bool hasArg = false)
        {
            if (Find(c.GetType(), name, hasArg) == null) return false;
            Call(c, name, arg, hasArg);
            return true;
        }

        /// <summary>Calls a script's method by name, private too; what it throws is printed, as the engine logs it.</summary>
        internal static object Call(Component c, string name, object arg, bool hasArg)
        {
            var m = Find(c.GetType(), name, hasArg);
            if (m == null) { Debug.LogWarning("No method " + name + " on " + c.GetType().Name); return null; }
            try { return m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException, c, name); return null; }
        }

        static void Report(Exception e, Component c, string name) =>
            Console.Error.WriteLine($"{e.GetType().Name} in {c.GetType().Name}.{name}: {e.Message}\n{e.StackTrace}");

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out var found)) return found;
            for (var t = type; found == null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                var all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                found = all.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? all.FirstOrDefault();
            }
            return methods[(type, name, hasArg)] = found;
        }
    }
}
