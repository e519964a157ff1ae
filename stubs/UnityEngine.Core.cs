// Stand-in for the Unity engine core (objects, components, transforms, life cycle, coroutines,
// invokes, time, input, camera, application, player prefs). A plain stand-in written from
// the game's callers: no renderer, no physics solver, no audio output. Frames are run by the host
// through the stand-in-only class StandIn at the bottom of this file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, true);
        public static void Destroy(Object obj, float t = 0f) { if (!(obj is null)) Engine.destroys.Add((obj, Engine.now + t)); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Here an object below a root marks its whole root as kept, so the root and all under
            // it survive a scene load; Unity applies DontDestroyOnLoad only to root GameObjects
            // and logs a warning for others.
            if (!(go is null)) go.transform.root.gameObject.kept = true;
        }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (go is T g) return g;
                foreach (Component c in go.components) if (c is T t && !c.destroyed) return t;
            }
            return null;
        }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => $"{name} ({GetType().FullName})";
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, self = true;

        public GameObject(string name) : this(name, typeof(Transform), true) { }
        public GameObject(string name, params Type[] components)
            : this(name, components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), true)
        {
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, Type transformType, bool internalMade)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddRaw(transformType);
        }

        /// <summary>
        /// Any string is accepted as a tag here, and a new object starts as Untagged; Unity throws
        /// when a tag that is not defined in the project is assigned.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy
        {
            get
            {
                if (destroyed) return false;
                for (Transform t = transform; !(t is null); t = t.parentLink) if (!t.gameObject.self) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (self == value || destroyed) return;
            bool was = activeInHierarchy;
            self = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this);
        }

        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return null;
            Component c = AddRaw(type);
            Engine.Wake(c);
            return c;
        }
        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            return c;
        }

        /// <summary>
        /// When no MonoBehaviour on the object has a method of that name, nothing happens here;
        /// Unity's default SendMessage logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName) => Send(methodName, null, false);
        public void SendMessage(string methodName, object value) => Send(methodName, value, true);
        void Send(string methodName, object value, bool hasArg)
        {
            if (!activeInHierarchy) return;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) Engine.Call(mb, methodName, value, hasArg);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, onEnabled, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public void SendMessage(string methodName) => go.SendMessage(methodName);
        internal virtual bool enabledFlag => true;
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        internal override bool enabledFlag => on;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (go is null) return;
                if (value) Engine.Wake(this);
                else if (onEnabled) { onEnabled = false; Engine.Send(this, "OnDisable"); }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            // On an inactive owner this returns a Coroutine already marked done and reports
            // nothing; Unity logs an error when a coroutine is started on an inactive GameObject.
            if (destroyed || !go.activeInHierarchy || routine == null) { co.done = true; return co; }
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Engine.now + time, repeat = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, at = Engine.now + time, repeat = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
    }

    public class Transform : Component
    {
        internal Transform parentLink;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp, le, ls = new Vector3(1, 1, 1);

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => Norm(le); set => le = value; }
        public Quaternion localRotation { get => Quaternion.Euler(le.x, le.y, le.z); set => le = value.eulerAngles; }
        public Vector3 position
        {
            get => parentLink is null ? lp : parentLink.TransformPoint(lp);
            set => lp = parentLink is null ? value : parentLink.InverseTransformPoint(value);
        }
        public Vector3 eulerAngles
        {
            get => Norm(WorldEuler());
            set => le = parentLink is null ? value : value - parentLink.WorldEuler();
        }
        public Quaternion rotation { get { Vector3 e = WorldEuler(); return Quaternion.Euler(e.x, e.y, e.z); } set => eulerAngles = value.eulerAngles; }

        /// <summary>
        /// Setting parent here keeps the local position, rotation and scale, so the world placement
        /// moves with the new parent; Unity's parent setter keeps the world placement, as
        /// SetParent(p) does here and in Unity.
        /// </summary>
        public Transform parent { get => parentLink; set => Link(value, false); }
        public void SetParent(Transform p) => Link(p, true);
        public Transform root { get { Transform t = this; while (!(t.parentLink is null)) t = t.parentLink; return t; } }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Only a direct child whose name equals the given string is found; Unity's Transform.Find
        /// also takes a slash-separated path down the hierarchy.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);

        // world = through the parents' position, z-rotation and scale
        public Vector3 TransformPoint(Vector3 v)
        {
            Vector3 p = lp + RotZ(new Vector3(v.x * ls.x, v.y * ls.y, v.z * ls.z), le.z);
            return parentLink is null ? p : parentLink.TransformPoint(p);
        }
        public Vector3 InverseTransformPoint(Vector3 w)
        {
            Vector3 p = RotZ((parentLink is null ? w : parentLink.InverseTransformPoint(w)) - lp, -le.z);
            return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
        }

        internal Vector3 WorldEuler() => parentLink is null ? le : parentLink.WorldEuler() + le;
        Vector3 WorldScale() => parentLink is null ? ls : Mul(parentLink.WorldScale(), ls);
        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Div(float a, float b) => b == 0 ? 0 : a / b;
        static float N(float a) { a %= 360f; return a < 0 ? a + 360f : a; }
        static Vector3 Norm(Vector3 e) => new Vector3(N(e.x), N(e.y), N(e.z));
        static Vector3 RotZ(Vector3 v, float deg)
        {
            double r = deg * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
        }

        internal void Link(Transform p, bool keepWorld)
        {
            for (Transform t = p; !(t is null); t = t.parentLink) if (ReferenceEquals(t, this)) return;
            Vector3 wp = position, we = WorldEuler(), ws = WorldScale();
            bool was = go.activeInHierarchy;
            parentLink?.children.Remove(this);
            parentLink = p;
            p?.children.Add(this);
            if (keepWorld)
            {
                position = wp;
                le = p is null ? we : we - p.WorldEuler();
                Vector3 s = p is null ? new Vector3(1, 1, 1) : p.WorldScale();
                ls = new Vector3(Div(ws.x, s.x), Div(ws.y, s.y), Div(ws.z, s.z));
            }
            if (was != go.activeInHierarchy) Engine.ActiveChanged(go);
        }
        internal void CopyLocal(Transform from) { lp = from.lp; le = from.le; ls = from.ls; }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Here the anchored position is just the x and y of localPosition; in Unity it is the
        /// pivot's offset from the anchor reference point, which matches localPosition only for
        /// some anchor and pivot settings.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, Child }
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        readonly List<Coroutine> waiters = new List<Coroutine>();
        internal bool done;
        bool stepping;
        internal Wait wait;
        internal double until;      // end of a WaitForSeconds: belongs to this coroutine
        internal int frame, phase;  // when it last yielded

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }
        internal bool OwnedBy(MonoBehaviour mb) => ReferenceEquals(owner, mb);
        internal void Stop() { done = true; wait = Wait.None; }

        internal void Step()
        {
            if (done || stepping) return;
            stepping = true;
            try
            {
                while (true)
                {
                    if (owner.destroyed || !owner.gameObject.activeInHierarchy) { Stop(); return; }
                    bool more;
                    try { more = routine.MoveNext(); }
                    catch (Exception e) { Engine.Report(e, owner, MethodName()); more = false; }
                    if (done) return;
                    if (!more) { Finish(); return; }
                    wait = Wait.NextFrame; frame = Engine.frameCount; phase = Engine.phase;
                    Coroutine child = null;
                    switch (routine.Current)
                    {
                        case WaitForSeconds w: wait = Wait.Seconds; until = Engine.now + w.seconds; return;
                        case WaitForEndOfFrame _: wait = Wait.EndOfFrame; return;
                        case Coroutine c: child = c; break;
                        case IEnumerator e: child = owner.StartCoroutine(e); break;
                        default: return;
                    }
                    if (child.done) continue;
                    wait = Wait.Child;
                    child.waiters.Add(this);
                    return;
                }
            }
            finally { stepping = false; }
        }

        void Finish()
        {
            done = true; wait = Wait.None;
            foreach (Coroutine w in waiters.ToArray()) if (w.wait == Wait.Child) w.Step();
            waiters.Clear();
        }

        string MethodName()
        {
            string n = routine.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }
    }

    public static class Time
    {
        static float scale = 1f;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
    }

    public static class Input
    {
        internal static bool held, down, up;
        internal static Vector3 position;
        /// <summary>
        /// Only button 0 is ever reported, driven by the host's MouseDown and MouseUp calls; Unity
        /// also reports the right and middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static Vector3 mousePosition => position;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
        /// <summary>
        /// Returns the screen position unchanged; Unity's ScreenToWorldPoint maps it through the
        /// camera's projection and transform.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Application
    {
        /// <summary>
        /// Prints the URL through StandIn.Print instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url) => StandIn.Print("OpenURL " + url);
        /// <summary>
        /// Only sets StandIn.QuitRequested for the host to read; in a built player Unity's Quit
        /// shuts the application down.
        /// </summary>
        public static void Quit() => StandIn.QuitRequested = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> data = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0) => data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => data.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteAll() { data.Clear(); Write(); }
        public static void Save() => Write();

        /// <summary>
        /// Each change rewrites the file at once when a prefs file is set, and nothing reaches disk
        /// when none is set; Unity keeps changes in memory and writes them on Save or when the
        /// application quits.
        /// </summary>
        static void Set(string key, object value) { data[key] = value; Write(); }

        // File format, one line a key: key<TAB>i|f|s<TAB>value (tab, newline, backslash escaped).
        static void Write()
        {
            if (file == null) return;
            File.WriteAllLines(file, data.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
                Esc(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
                (p.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Esc(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }
        internal static void Open(string path)
        {
            file = path;
            if (path == null || !File.Exists(path)) return;
            data.Clear();
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t');
                if (part.Length != 3) continue;
                string key = Unesc(part[0]);
                if (part[1] == "i" && int.TryParse(part[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) data[key] = i;
                else if (part[1] == "f" && float.TryParse(part[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) data[key] = f;
                else if (part[1] == "s") data[key] = Unesc(part[2]);
            }
        }
        internal static void Clear() { data.Clear(); file = null; }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }
    }

    /// <summary>Stand-in only: the host's handle on the engine (frames, input, reset, prefs file).</summary>
    public static class StandIn
    {
        public static Action<string> Output = Console.WriteLine;
        public static void Print(string line) => Output?.Invoke(line);
        public static void Frame(float seconds) => Engine.Frame(seconds);
        public static void Reset() => Engine.Reset();
        public static IEnumerable<GameObject> Objects => Engine.objects.Where(o => !o.destroyed).ToArray();
        public static void MouseDown(Vector3 position) { Input.position = position; Input.held = true; Input.down = true; }
        public static void MouseMove(Vector3 position) => Input.position = position;
        public static void MouseUp() { Input.held = false; Input.up = true; }
        public static string PrefsFile { get => PlayerPrefs.file; set => PlayerPrefs.Open(value); }
        public static bool QuitRequested { get; set; }
    }

    /// <summary>The stand-in's state and frame loop.</summary>
    internal static class Engine
    {
        internal class Invocation { public MonoBehaviour target; public string method; public double at; public float repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
        internal static double now, realNow;
        internal static int frameCount, phase;
        internal static bool building;
        internal static string pendingScene, activeScene = "";
        const double Eps = 1e-5;

        internal static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            realNow += seconds;

            phase++;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && mb.awoken && Live(mb))
                {
                    mb.started = true;
                    if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
                }
            phase++;
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Send(mb, "Update");

            phase++;
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine c in coroutines.ToArray())
                if ((c.wait == Coroutine.Wait.NextFrame || c.wait == Coroutine.Wait.Seconds && now + Eps >= c.until) && c.frame < frameCount) c.Step();

            phase++;
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.target.destroyed) { invokes.Remove(i); continue; }
                if (now + Eps < i.at || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.at += i.repeat; else invokes.Remove(i);
                if (Find(i.target.GetType(), i.method, false) == null)
                    StandIn.Print($"error: Trying to Invoke method: {i.target.GetType().Name}.{i.method} couldn't be called.");
                else Call(i.target, i.method, null, false);
            }

            // Rigidbodies move here once a frame by deltaTime, after Update, coroutines and
            // invokes; Unity's physics runs in fixed-timestep steps ahead of Update, and no
            // FixedUpdate message is ever sent here.
            float dt = Time.deltaTime;
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy && go.GetComponent<Rigidbody2D>() is Rigidbody2D rb) rb.Step(dt);

            phase++;
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Live(mb)) Send(mb, "LateUpdate");

            phase++;
            int eof = phase;
            foreach (Coroutine c in coroutines.ToArray()) if (c.wait == Coroutine.Wait.EndOfFrame && c.phase < eof) c.Step();

            phase++;
            RunDestroys();
            if (pendingScene != null) LoadPendingScene();
            Input.down = Input.up = false;
        }

        static bool Live(MonoBehaviour mb) => !mb.destroyed && mb.on && mb.go.activeInHierarchy;
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) foreach (Component c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroys.Where(d => now + Eps >= d.at).ToList();
                if (due.Count == 0) return;
                destroys.RemoveAll(d => now + Eps >= d.at);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        static void LoadPendingScene()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentLink is null && !go.kept) DestroyNow(go);
            activeScene = name;
            building = true;
            try { SceneManagement.SceneManager.RaiseLoaded(name); }
            catch (Exception e) { StandIn.Print($"error: {e.GetType().Name}: {e.Message} at SceneManager.sceneLoaded"); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Wake(c);
            RunDestroys();
        }

        // ---- life cycle ----
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken)
            {
                if (building) return;
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c.enabledFlag && !c.onEnabled && !c.destroyed && c.go.activeInHierarchy)
            {
                c.onEnabled = true;
                Send(c, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy) Activate(go); else Deactivate(go);
        }
        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) { if (!go.activeInHierarchy) return; Wake(c); }
            foreach (Transform t in go.transform.children.ToArray())
                if (go.activeInHierarchy && t.gameObject.self) Activate(t.gameObject);
        }
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.self && !t.gameObject.destroyed) Deactivate(t.gameObject);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (Coroutine c in coroutines) if (c.OwnedBy(mb)) c.Stop();
        }

        internal static void DestroyNow(Object o)
        {
            if (o is null || o.destroyed) return;
            if (o is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.parentLink?.children.Remove(go.transform);
                go.transform.parentLink = null;
                objects.RemoveAll(g => g.destroyed);
            }
            else if (o is Transform)
                StandIn.Print("error: Can't destroy Transform component of '" + o.name + "'");
            else if (o is Component c)
            {
                if (c.onEnabled) { c.onEnabled = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.awoken && !c.destroyed) Send(c, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            go.destroyed = true;
            foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
        }

        // ---- messages by reflection (private methods included, on the class hierarchy) ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out MethodInfo m)) return m;
            MethodInfo zero = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && zero == null && one == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.ContainsGenericParameters) continue;
                    int n = mi.GetParameters().Length;
                    if (n == 0) zero = zero ?? mi;
                    else if (n == 1) one = one ?? mi;
                }
            m = hasArg ? one ?? zero : zero;
            methods[(type, name, hasArg)] = m;
            return m;
        }

        /// <summary>Calls a life-cycle message (no argument) if the component's class has it.</summary>
        internal static object Send(Component c, string method) => c is MonoBehaviour mb ? Call(mb, method, null, false) : null;

        internal static object Call(MonoBehaviour mb, string method, object arg, bool hasArg)
        {
            MethodInfo m = Find(mb.GetType(), method, hasArg);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e, mb, method); }
            catch (ArgumentException e) { Report(e, mb, method); }
            return null;
        }

        internal static void Report(Exception e, Component c, string method) =>
            StandIn.Print($"error: {e.GetType().Name}: {e.Message} at {c.GetType().Name}.{method}");

        // ---- Instantiate ----
        static readonly HashSet<Type> engineTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        internal static T Clone<T>(T original, Transform parent, bool withParent) where T : Object
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            root.name = src.name + "(Clone)";
            if (withParent && !(parent is null))
            {
                root.transform.parentLink = parent;
                parent.children.Add(root.transform);
            }
            else
            {
                root.transform.position = src.transform.position;
                root.transform.eulerAngles = src.transform.eulerAngles;
            }
            if (root.activeInHierarchy) Activate(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name, src.transform.GetType(), true) { tag = src.tag, self = src.self };
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.CopyLocal(src.transform);
            foreach (Component c in src.components)
                if (!(c is Transform) && !c.destroyed) map[c] = dst.AddRaw(c.GetType());
            foreach (Transform t in src.transform.children)
            {
                Transform ct = CloneTree(t.gameObject, map).transform;
                ct.parentLink = dst.transform;
                dst.transform.children.Add(ct);
            }
            return dst;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).on = b.on;
            // Every instance field of the script's own classes is copied, private and
            // non-serialized ones included; Unity's Instantiate copies only serialized fields, so
            // other fields of a clone start at their initial values.
            for (Type t = from.GetType(); t != null && !engineTypes.Contains(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, MapValue(f.GetValue(from), map));
        }

        static object MapValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case Array a:
                    var na = (Array)a.Clone();
                    if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < a.Length; i++) na.SetValue(MapValue1(a.GetValue(i), map), i);
                    return na;
                case IList list when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object e in list) nl.Add(MapValue1(e, map));
                    return nl;
                // Any other reference, such as an instance of a plain serializable class, ends up
                // shared between original and copy; Unity gives the clone its own copy of
                // serialized values of such classes.
                default: return v;
            }
        }
        static object MapValue1(object e, Dictionary<Object, Object> map) => e is Object o && map.TryGetValue(o, out Object m) ? m : e;

        // ---- reset ----
        internal static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            foreach (Coroutine c in coroutines) c.Stop();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            activeScene = "";
            building = false;
            SceneManagement.SceneManager.ClearHandlers();
            PlayerPrefs.Clear();
            now = realNow = 0;
            frameCount = phase = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Input.held = Input.down = Input.up = false;
            Input.position = new Vector3(0, 0, 0);
            StandIn.QuitRequested = false;
        }
    }
}
