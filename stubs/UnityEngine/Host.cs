// Part of the stand-in for the Unity engine (not the engine): the host program's side. It runs
// frames, loads scenes, keeps invokes, coroutines and deferred destroys, dispatches messages by
// reflection, and holds what tests and the example set (input, platform, screen) and read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static Action<string> SceneBuilder;
        public static List<string> BuildScenes = new List<string>();
        public static string[] Joysticks = new string[0];
        public static List<Vector2> Touches = new List<Vector2>();
        public static RuntimePlatform Platform = RuntimePlatform.LinuxPlayer;
        public static bool Gyroscope;
        public static HashSet<string> HeldLabels = new HashSet<string>();
        public static int ScreenWidth = 800, ScreenHeight = 480;
        public static bool Quit;
        public static List<string> OpenedURLs = new List<string>(), Log = new List<string>(), Errors = new List<string>(), AndroidPackages = new List<string>();

        internal class Inv { public MonoBehaviour b; public string m; public double due; public bool early; }
        internal class Co { public MonoBehaviour b; public IEnumerator e; public double until; public int frame; public AsyncOperation op; }
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Inv> invokes = new List<Inv>();
        internal static List<Co> cos = new List<Co>();
        internal static List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        internal static double now;
        internal static bool building;
        internal static string pendingScene;
        internal static AsyncOperation pendingOp;
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        internal static HashSet<string> buttons = new HashSet<string>(), nextButtons = new HashSet<string>();
        internal static List<string> clicks = new List<string>(), nextClicks = new List<string>();
        const double Eps = 1e-4;

        public static void PressKey(KeyCode k) { nextDown.Add(k); }
        public static void ReleaseKey(KeyCode k) { nextUp.Add(k); }
        public static void PressButton(string name) { nextButtons.Add(name); }
        public static void Click(string label) { nextClicks.Add(label); }
        // Marks a GameObject as an asset (a prefab): never in the scene (not found, no messages,
        // kept across loads), but Instantiate copies it into the scene.
        public static GameObject Prefab(GameObject go) { go.asset = true; Refresh(go); return go; }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); invokes.Clear(); cos.Clear(); doomed.Clear();
            pendingScene = null; pendingOp = null; building = false; now = 0;
            Time.timeScale = 1; Time.deltaTime = 0; Time.frameCount = 0;
            foreach (var s in new[] { down, up, nextDown, nextUp }) s.Clear();
            buttons.Clear(); nextButtons.Clear(); clicks.Clear(); nextClicks.Clear();
            Joysticks = new string[0]; Touches.Clear(); Platform = RuntimePlatform.LinuxPlayer; Gyroscope = false; HeldLabels.Clear(); ScreenWidth = 800; ScreenHeight = 480;
            Quit = false; OpenedURLs.Clear(); Log.Clear(); Errors.Clear(); AndroidPackages.Clear();
            SceneBuilder = null; BuildScenes.Clear(); Application.loadedLevelName = ""; Application.loadedLevel = 0;
            Application.targetFrameRate = -1; QualitySettings.vSyncCount = 1; Screen.sleepTimeout = -2;
            GUI.Drawn.Clear(); Analytics.Experimental.AnalyticsEvent.Sent.Clear(); Social.LeaderboardShown = 0; AudioListener.pause = false;
            Terrain.activeTerrain = null; Random.rng = new System.Random(0);
            PlayerPrefs.Reset();
        }

        public static void LoadScene(string name) { Load(name, false); }

        public static void Run(float seconds, float dt = 0.02f) { Frame((int)Math.Ceiling(seconds / dt - 1e-3), dt); }

        public static void Frame(int n = 1, float dt = 0.02f)
        {
            for (int i = 0; i < n; i++)
            {
                Time.deltaTime = dt * Time.timeScale; now += Time.deltaTime; Time.frameCount++;
                Swap(down, nextDown); Swap(up, nextUp); Swap(buttons, nextButtons);
                clicks.Clear(); clicks.AddRange(nextClicks); nextClicks.Clear();
                var snap = objects.ToArray().SelectMany(g => g.comps.OfType<Behaviour>().ToArray()).ToList();
                foreach (var b in snap) if (b.live && !b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
                RunInvokes(true);
                foreach (var b in snap) if (b.live && b.started && !b.destroyed) { b.updated = true; Call(b, "Update"); }
                RunInvokes(false);
                RunCoroutines();
                foreach (var b in snap) if (b.live && b.started && !b.destroyed) Call(b, "LateUpdate");
                GUI.Drawn.Clear();
                // OnGUI runs once per frame here. Unity calls it several times a frame: at least
                // once for layout and once for repaint, and again for each input event.
                foreach (var b in snap) if (b.live && b.started && !b.destroyed) Call(b, "OnGUI");
                EndOfFrame();
                down.Clear(); up.Clear(); buttons.Clear(); clicks.Clear();
            }
        }
        static void Swap<T>(HashSet<T> now, HashSet<T> next) { now.Clear(); now.UnionWith(next); next.Clear(); }

        static void EndOfFrame()
        {
            while (true)
            {
                var due = doomed.Where(d => d.Value <= now + Eps).ToList();
                if (due.Count == 0) break;
                doomed.RemoveAll(d => d.Value <= now + Eps);
                foreach (var d in due) Kill(d.Key);
            }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; Load(s, true); }
        }

        static void Load(string name, bool destroyOld)
        {
            if (destroyOld)
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && g.transform.p == null && !g.keep && !g.asset) KillGo(g);
            Application.loadedLevelName = name;
            if (!BuildScenes.Contains(name)) BuildScenes.Add(name);
            Application.loadedLevel = BuildScenes.IndexOf(name);
            building = true;
            try { if (SceneBuilder != null) SceneBuilder(name); }
            finally { building = false; }
            foreach (var g in objects.ToArray()) if (!g.destroyed && g.transform.p == null) Refresh(g);
            if (pendingOp != null) { pendingOp.isDone = true; pendingOp = null; }
        }

        // ---- objects ----
        internal static void Attach(GameObject g, Component c) { c.go = g; g.comps.Add(c); }

        // Brings each behaviour of g and its children in line with its activation: Awake once, then
        // OnEnable/OnDisable when its (enabled and active) state changes.
        internal static void Refresh(GameObject g)
        {
            if (building || g.destroyed) return;
            foreach (var c in g.comps.ToArray()) if (c is Behaviour b) Wake(b);
            foreach (var k in g.transform.kids.ToArray()) Refresh(k.go);
        }
        internal static void Wake(Behaviour b)
        {
            if (building || b.destroyed) return;
            bool act = b.go.activeInHierarchy;
            if (act && !b.awoken) { b.awoken = true; Call(b, "Awake"); act = b.go.activeInHierarchy; }
            if (!act) cos.RemoveAll(c => c.b == b);
            bool want = act && b.on && !b.destroyed;
            if (want && !b.live) { b.live = true; Call(b, "OnEnable"); }
            else if (!want && b.live) { b.live = false; Call(b, "OnDisable"); }
        }

        internal static void Destroy(Object o, float t)
        {
            if (o is null || o.destroyed) return;
            doomed.Add(new KeyValuePair<Object, double>(o, now + t));
        }
        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g) KillGo(g);
            else if (o is Transform) Errors.Add("Destroying the transform component is not allowed.");
            else if (o is Component c) KillComp(c);
            else o.destroyed = true;
        }
        static void KillGo(GameObject g)
        {
            if (g.destroyed) return;
            foreach (var c in g.comps.ToArray()) if (!(c is Transform)) KillComp(c);
            foreach (var k in g.transform.kids.ToArray()) KillGo(k.go);
            if (g.transform.p != null) g.transform.p.kids.Remove(g.transform);
            g.destroyed = g.transform.destroyed = true;
            objects.Remove(g);
        }
        static void KillComp(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (b.live) { b.live = false; Call(b, "OnDisable"); }
                cos.RemoveAll(x => x.b == b);
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
            c.go.comps.Remove(c);
        }

        // Instantiate: copies the hierarchy, then every component's fields, pointing references into
        // the original hierarchy at the copies.
        internal static T Clone<T>(T original, Vector3? pos, Quaternion? rot) where T : Object
        {
            if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null) { var o = original.Copy(); o._name = original._name + "(Clone)"; o.destroyed = false; return (T)o; }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, null, map);
            // Every instance field is copied here, including private and non-serialized ones and
            // dictionaries. Unity copies only serialized fields and leaves the rest at the values
            // a new instance starts with.
            foreach (var kv in map) if (kv.Key is Component c && !(c is Transform)) CopyFields(c, (Component)kv.Value, map);
            copy._name = src._name + "(Clone)";
            copy.transform.position = pos ?? src.transform.position;
            copy.transform.rotation = rot ?? src.transform.rotation;
            Refresh(copy);
            return (T)map[original];
        }
        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src._name) { tag = src.tag, self = src.self };
            map[src] = g; map[src.transform] = g.transform;
            g.transform.lp = src.transform.lp; g.transform.lr = src.transform.lr; g.transform.ls = src.transform.ls;
            if (parent != null) { g.transform.p = parent; parent.kids.Add(g.transform); }
            foreach (var c in src.comps)
            {
                if (c is Transform) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, n);
                map[c] = n;
                if (c is Behaviour b) ((Behaviour)n).on = b.on;
            }
            foreach (var k in src.transform.kids) CopyTree(k.go, g.transform, map);
            return g;
        }
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(dst, Remap(f.GetValue(src), map));
        }
        static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a && a.Rank == 1)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in l) n.Add(Remap(x, map));
                return n;
            }
            if (v is IDictionary d && v.GetType().IsGenericType)
            {
                var n = (IDictionary)Activator.CreateInstance(v.GetType());
                foreach (DictionaryEntry e in d) n[e.Key] = Remap(e.Value, map);
                return n;
            }
            return v;
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static MethodInfo Method(Type type, string name, int argc)
        {
            if (methods.TryGetValue((type, name, argc), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return methods[(type, name, argc)] = m;
        }
        static void Run(Object target, MethodInfo m, params object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Error(e.InnerException); }
        }
        internal static void Error(Exception e) { Error(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        internal static void Error(string s) { Errors.Add(s); Console.Error.WriteLine(s); }
        static void Call(Behaviour b, string msg) { var m = Method(b.GetType(), msg, 0); if (m != null) Run(b, m); }

        internal static void Send(GameObject g, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            // Components of an inactive object receive the message here too, unlike Unity, which
            // sends no messages to inactive objects.
            foreach (var c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                var m = Method(c.GetType(), name, 1) ?? Method(c.GetType(), name, 0);
                if (m == null) continue;
                any = true;
                var ps = m.GetParameters();
                if (ps.Length == 0) { Run(c, m); continue; }
                var pt = ps[0].ParameterType;
                Run(c, m, value != null && !pt.IsInstanceOfType(value) && value is IConvertible ? Convert.ChangeType(value, pt) : value);
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Error("SendMessage " + name + " has no receiver!");
        }

        // early: only the zero-delay invokes made before their behaviour's first Update, which Unity
        // runs before that frame's Update pass.
        static void RunInvokes(bool early)
        {
            invokes.RemoveAll(x => x.b.destroyed);
            var due = invokes.Where(x => (x.early || !early) && x.due <= now + Eps).OrderBy(x => x.due).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var x in due)
            {
                if (x.b.destroyed) continue;
                var m = Method(x.b.GetType(), x.m, 0);
                if (m == null) Error("Trying to Invoke method: " + x.b.GetType().Name + "." + x.m + " couldn't be called.");
                else Run(x.b, m);
            }
        }

        internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e)
        {
            if (!b.go.activeInHierarchy) { Error("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
            var c = new Co { b = b, e = e };
            cos.Add(c);
            Step(c);
            return new Coroutine();
        }
        static void Step(Co c)
        {
            try { if (!c.e.MoveNext()) { cos.Remove(c); return; } }
            catch (Exception ex) { cos.Remove(c); Error(ex); return; }
            var y = c.e.Current;
            c.frame = Time.frameCount;
            c.until = y is WaitForSeconds w ? now + w.s : 0;
            // Only WaitForSeconds and AsyncOperation are honoured here. Any other yielded value, a
            // Coroutine included, resumes on the next frame, while Unity waits for a yielded
            // coroutine to finish.
            c.op = y as AsyncOperation;
        }
        static void RunCoroutines()
        {
            foreach (var c in cos.ToArray())
                if (cos.Contains(c) && !c.b.destroyed && Time.frameCount > c.frame && now + Eps >= c.until && (c.op == null || c.op.isDone))
                    Step(c);
        }
    }
}
