// Stand-in for the Unity engine: the frame loop, input, plain 2D physics, scene loading and the
// static helpers that the game's scripts call. The host lays out the scenes and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The root objects of the active scene. A prefab is an asset: the host takes it out of here.
        /// </summary>
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();

        /// <summary>
        /// Sets the scenes in build order and loads the first.
        /// </summary>
        public static void Boot(params (string name, Action build)[] scenes)
        {
            SceneManager.scenes = scenes;
            Input.held = new HashSet<string>();
            SceneManager.LoadScene(0);
            SceneManager.LoadPending();
        }

        public static IEnumerable<GameObject> All() => roots.ToList().SelectMany(r => All(r.transform));

        internal static IEnumerable<GameObject> All(Transform t) =>
            t.children.ToList().SelectMany(All).Prepend(t.gameObject);

        /// <summary>
        /// Runs one frame at 60 fps with one fixed step, holding the Horizontal axis and the named
        /// buttons.
        /// </summary>
        public static void Frame(float horizontal, params string[] buttons)
        {
            Input.was = Input.held;
            Input.held = new HashSet<string>(buttons);
            Input.horizontal = horizontal;
            var scripts = All().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour s in scripts.Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            scripts.ForEach(s => Call(s, "FixedUpdate"));
            Physics2D.Step();
            scripts.ForEach(s => Call(s, "Update"));
            foreach (Animation a in All().SelectMany(o => o.components.OfType<Animation>()).ToList())
            {
                a.Step();
            }
            // Only GameObjects are removed here; in this stub, Destroy on a component has no
            // effect, while Unity removes the component.
            foreach (GameObject o in doomed.OfType<GameObject>())
            {
                o.transform.parent?.children.Remove(o.transform);
                roots.Remove(o);
                Kill(o);
            }
            doomed.Clear();
            SceneManager.LoadPending();
        }

        internal static void Kill(GameObject o)
        {
            foreach (GameObject dead in All(o.transform))
            {
                dead.destroyed = true;
                dead.components.ForEach(c => c.destroyed = true);
            }
        }

        /// <summary>
        /// Calls a message, a script's own method of that name, on every script of the object.
        /// </summary>
        internal static void Send(GameObject o, string message, params object[] args) =>
            o.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, message, args));

        static void Call(MonoBehaviour s, string message, params object[] args) =>
            s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(s, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), was = new HashSet<string>();
        internal static float horizontal;

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal" ? horizontal : 0;
        public static bool GetButtonDown(string buttonName) => held.Contains(buttonName) && !was.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => !held.Contains(buttonName) && was.Contains(buttonName);
    }

    public static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static List<BoxCollider2D> Boxes() =>
            Engine.All().SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Boxes().FirstOrDefault(b => (layerMask >> b.gameObject.layer & 1) == 1 && b.Meets(point, radius));

        internal static void Forget() => touching.Clear();

        /// <summary>
        /// Moves each body by its velocity under gravity, sets a body's solid box that comes down onto
        /// a solid box with no body on its top, then sends the contact messages.
        /// </summary>
        internal static void Step()
        {
            List<BoxCollider2D> boxes = Boxes();
            foreach (Rigidbody2D rb in Engine.All().SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList())
            {
                rb.velocity.y -= 9.81f * rb.gravityScale / 60;
                Vector3 p = rb.transform.position;
                float bottomWas = p.y;
                p.x += rb.velocity.x / 60;
                p.y += rb.velocity.y / 60;
                rb.transform.position = p;
                BoxCollider2D box = rb.gameObject.GetComponent<BoxCollider2D>();
                if (box == null || !box.enabled || box.isTrigger) continue;
                bottomWas -= box.size.y / 2;
                foreach (BoxCollider2D ground in boxes.Where(g => !g.isTrigger && g.body == null && box.Overlaps(g)))
                {
                    if (bottomWas >= ground.top - 1e-3f)
                    {
                        p.y = ground.top + box.size.y / 2;
                        rb.velocity.y = 0;
                        rb.transform.position = p;
                    }
                }
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].body != boxes[j].body && boxes[i].Overlaps(boxes[j])) now.Add((boxes[i], boxes[j]));
                }
            }
            foreach (var (a, b) in now.Where(pair => !touching.Contains(pair)))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    // Trigger messages here go to any overlapping pair that has a trigger, even
                    // when neither box has a Rigidbody2D, which Unity requires.
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            // Only trigger exits are sent; unlike Unity, this stub never calls OnCollisionExit2D.
            foreach (var (a, b) in touching.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                Engine.Send(a.gameObject, "OnTriggerExit2D", b);
                Engine.Send(b.gameObject, "OnTriggerExit2D", a);
            }
            touching = now;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, which the tests capture, where Unity writes to its log.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Ignored in this stub: each Frame always advances 1/60 s.
        /// </summary>
        public static int targetFrameRate;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static (string name, Action build)[] scenes;
        static int active, pending = -1;

        public static Scene GetActiveScene() => new Scene { name = scenes[active].name, buildIndex = active };

        public static void LoadScene(string sceneName, LoadSceneMode mode) =>
            LoadScene(Array.FindIndex(scenes, s => s.name == sceneName));

        /// <summary>
        /// Replaces every scene object with a fresh build of the scene at the end of the frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Length)
            {
                Console.WriteLine($"Scene with build index {sceneBuildIndex} can't be loaded: it is not in the build.");
                return;
            }
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending < 0) return;
            Engine.roots.ForEach(Engine.Kill);
            Engine.roots.Clear();
            Physics2D.Forget();
            active = pending;
            pending = -1;
            scenes[active].build();
        }
    }
}
