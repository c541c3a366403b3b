// Stand-in for the Unity engine's player loop, plus the small host surface that example/ and
// tests/ use: the build list of scenes, frames, input for the next frame, the browser and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>The build list: each scene's name and the builder that creates its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly List<string> GuiLabels = new List<string>();
        public static string LastUrl;
        public static bool QuitRequested;
        public static int Frames;
        /// <summary>Runs after every frame: the host plays what the scenes' animations would.</summary>
        public static Action AfterFrame;

        internal static Scene activeScene;
        internal static float time;
        internal static InputState input = new InputState(), next = new InputState();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int? sceneToLoad;
        static bool building;
        internal static bool loadingAsset;

        /// <summary>Every live scene object, in creation order.</summary>
        public static IEnumerable<GameObject> All() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>The scene's objects in hierarchy order, roots in creation order.</summary>
        public static IEnumerable<GameObject> Hierarchy() =>
            All().Where(g => g.transform.parent == null).SelectMany(g => g.Tree()).ToList();

        /// <summary>Loads a scene of the build list at once, as at start-up.</summary>
        public static void Load(int index)
        {
            sceneToLoad = index;
            EndOfFrame();
        }

        /// <summary>Destroys every object, the kept ones too, and forgets all engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject g in All().Where(g => g.transform.parent == null)) DestroyNow(g);
            objects.Clear();
            pending.Clear();
            toDestroy.Clear();
            routines.Clear();
            loads.Clear();
            GuiLabels.Clear();
            sceneToLoad = null;
            input = new InputState();
            next = new InputState();
            LastUrl = null;
            QuitRequested = false;
            time = 0;
            Frames = 0;
        }

        /// <summary>As Unity does by default, a touch that begins is also a press of mouse button 0.</summary>
        public static void Touch(params Touch[] touches)
        {
            next.touches = touches;
            if (touches.Length > 0 && touches[0].phase == TouchPhase.Began) Click(touches[0].position.x, touches[0].position.y);
        }

        public static void Click(float x, float y)
        {
            next.mouseDown = true;
            next.mousePosition = new Vector3(x, y, 0);
        }

        public static void Key(KeyCode key) => next.keys.Add(key);

        /// <summary>Runs frames until that much engine time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); i++) Frame();
        }

        public static void Frame()
        {
            Frames++;
            time += Time.deltaTime;
            input = next;
            next = new InputState();
            GuiLabels.Clear();

            foreach (Behaviour b in Live())
                if (!b.started && IsLive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // FixedUpdate runs exactly once per frame here, not zero or more times per frame as
            // Unity's fixed timestep allows. LateUpdate is never called.
            foreach (string step in new[] { "FixedUpdate", "Update" })
                foreach (Behaviour b in Live())
                    if (b.started && IsLive(b)) Call(b, step);
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.Ready()) r.Advance();
            }
            // OnGUI is called once per frame here, whereas Unity may call it several times a
            // frame, once for each GUI event.
            foreach (Behaviour b in Live())
                if (IsLive(b)) Call(b, "OnGUI");
            EndOfFrame();
            AfterFrame?.Invoke();
        }

        static List<Behaviour> Live() => All().SelectMany(g => g.components).OfType<Behaviour>().ToList();

        static bool IsLive(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        static void EndOfFrame()
        {
            do
            {
                foreach (Object obj in toDestroy.ToList())
                {
                    toDestroy.Remove(obj);
                    if (obj is GameObject g) DestroyNow(g);
                    else if (obj is Component c && !c.destroyed)
                    {
                        Call(c, "OnDestroy");
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                }
                AsyncOperation load = loads.FirstOrDefault(op => op.allowSceneActivation);
                if (load != null && sceneToLoad == null)
                {
                    loads.Remove(load);
                    sceneToLoad = load.index;
                    load.isDone = true;
                }
                if (sceneToLoad is int index)
                {
                    sceneToLoad = null;
                    Build(index);
                }
            } while (toDestroy.Count > 0 || sceneToLoad != null);
        }

        static void Build(int index)
        {
            foreach (GameObject g in All().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            activeScene = new Scene(Scenes[index].name, index);
            pending.Clear();
            building = true;
            try { Scenes[index].build(); }
            finally { building = false; }
            foreach (Component c in pending.ToList())
                if (!c.destroyed && c.gameObject.activeInHierarchy) Wake(c);
            pending.Clear();
        }

        static void DestroyNow(GameObject root)
        {
            foreach (GameObject g in root.Tree().ToList())
            {
                foreach (Component c in g.components.ToList())
                    if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                g.transform.destroyed = true;
                objects.Remove(g);
            }
            root.transform.SetParent(null);
        }

        internal static void Created(GameObject g)
        {
            if (!loadingAsset) objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (loadingAsset) return;
            if (building) pending.Add(c);
            else if (c.gameObject.activeInHierarchy) Wake(c);
        }

        internal static void Activated(GameObject root)
        {
            if (building) return;
            foreach (GameObject g in root.Tree())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList()) Wake(c);
        }

        /// <summary>
        /// OnDisable is never called anywhere here. Unity calls it when a component is disabled, or
        /// when its object is deactivated or destroyed.
        /// </summary>
        static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy) Call(c, "OnEnable");
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.keep = true;
        }

        internal static void LoadScene(int index) => sceneToLoad = index;

        internal static int IndexOf(string name) => Scenes.FindIndex(s => s.name == name);

        internal static AsyncOperation LoadAsync(int index)
        {
            var op = new AsyncOperation { index = index };
            loads.Add(op);
            return op;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, body = routine };
            routines.Add(r);
            r.Advance();
            return new Coroutine();
        }

        static void Call(Component c, string name)
        {
            if (!methods.TryGetValue((c.GetType(), name), out MethodInfo method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(c.GetType(), name)] = method;
            }
            // An exception from any message is rethrown here and ends the frame at that point,
            // while Unity logs it and goes on with the other scripts. A Start that returns
            // IEnumerator is only invoked, so its body never runs; Unity would run it as a
            // coroutine.
            try { method?.Invoke(c, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal class InputState
        {
            public Touch[] touches = new Touch[0];
            public bool mouseDown;
            public Vector3 mousePosition;
            public readonly List<KeyCode> keys = new List<KeyCode>();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            object wait;
            float resumeAt;
            int frame;

            public bool Ready()
            {
                switch (wait)
                {
                    case WWW www: return www.isDone;
                    case AsyncOperation op: return op.isDone;
                    case WaitForSeconds _:
                    case WaitForSecondsRealtime _: return time + 1e-4f >= resumeAt;
                    default: return Frames > frame;
                }
            }

            public void Advance()
            {
                frame = Frames;
                if (!body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                wait = body.Current;
                if (wait is WaitForSeconds w) resumeAt = time + w.seconds;
                if (wait is WaitForSecondsRealtime rw) resumeAt = time + rw.seconds;
            }
        }
    }
}
