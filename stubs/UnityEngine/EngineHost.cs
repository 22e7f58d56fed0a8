// Stands in for the Unity engine's player loop: the host's part, which runs the frames that Unity
// would, over every GameObject made with new GameObject(...).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>
        /// The last scene asked for by Application.LoadLevelAsync, and the last address opened.
        /// </summary>
        public static string RequestedScene, OpenedURL;
        public static bool Quitting;
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static int frameCount;
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>
        /// Empties the scene, time, key presses and PlayerPrefs.
        /// </summary>
        public static void Reset()
        {
            Objects.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            Input.down.Clear();
            PlayerPrefs.DeleteAll();
            Time.time = 0;
            Time.timeScale = 1;
            RequestedScene = OpenedURL = null;
            Quitting = false;
        }

        /// <summary>
        /// The key reads as pressed in the next frame only.
        /// </summary>
        public static void Press(KeyCode key) => Input.down.Add(key);

        /// <summary>
        /// Runs frames for the given real seconds, or until Application.Quit.
        /// </summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (int i = 0; i < System.Math.Round(seconds / frame) && !Quitting; i++)
                Step(frame);
        }

        /// <summary>
        /// One frame: Awake and Start for new scripts, physics messages, Update, coroutines and
        /// InvokeRepeating, then the frame's Destroy calls.
        /// </summary>
        public static void Step(float seconds = 0.02f)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            var behaviours = Behaviours();
            foreach (var behaviour in behaviours.Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in behaviours.Where(b => !b.started && b.enabled))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Physics halts while timeScale is 0.
            if (Time.deltaTime > 0)
                Physics();
            foreach (var component in ActiveComponents().ToList())
                component.EngineUpdate();
            foreach (var behaviour in behaviours.Where(b => b.started))
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update");
            }
            foreach (var behaviour in Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
            {
                // Unity stops the coroutines of an object that is deactivated.
                if (!behaviour.gameObject.activeInHierarchy)
                    behaviour.routines.Clear();
                foreach (var routine in behaviour.routines.ToList())
                {
                    if (!routine.stopped && frameCount > routine.frame && Time.time >= routine.resumeAt)
                        Advance(behaviour, routine);
                }
            }
            foreach (var obj in destroyQueue.ToList())
                Remove(obj);
            destroyQueue.Clear();
            Input.down.Clear();
        }

        static IEnumerable<Component> ActiveComponents() => Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components);

        internal static List<MonoBehaviour> Behaviours() => ActiveComponents().OfType<MonoBehaviour>().ToList();

        /// <summary>
        /// Calls a script's method by name, private ones included, as Unity sends its messages.
        /// </summary>
        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>
        /// Runs a coroutine to its next yield; a WaitForSeconds resumes it on scaled time, anything
        /// else in the next frame.
        /// </summary>
        internal static void Advance(MonoBehaviour owner, Routine routine)
        {
            bool running = routine.body.MoveNext() && !routine.stopped;
            owner.routines.Remove(routine);
            if (!running)
                return;
            routine.frame = frameCount;
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            owner.routines.Add(routine);
        }

        /// <summary>
        /// Sphere colliders: a pair that overlaps with a trigger gets Enter, then Stay, then Exit
        /// when they part; two solid ones get OnCollisionEnter.
        /// </summary>
        static void Physics()
        {
            var colliders = ActiveComponents().OfType<Collider>().ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject || Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
                        continue;
                    touching.Add((a, b));
                    if (a.isTrigger || b.isTrigger)
                    {
                        var message = contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
                        Send(a.gameObject, message, b);
                        Send(b.gameObject, message, a);
                    }
                    else if (!contacts.Contains((a, b)))
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject));
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject));
                    }
                }
            }
            foreach (var (a, b) in contacts.Where(pair => !touching.Contains(pair)))
            {
                if ((a.isTrigger || b.isTrigger) && a && b)
                {
                    Send(a.gameObject, "OnTriggerExit", b);
                    Send(b.gameObject, "OnTriggerExit", a);
                }
            }
            contacts = touching;
        }

        static void Send(GameObject target, string message, object argument)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, argument);
        }

        static void Remove(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                Objects.Remove(gameObject);
                gameObject.transform.parent = null;
                foreach (var child in gameObject.transform.children.ToList())
                    Remove(child.gameObject);
                foreach (var component in gameObject.components)
                    component.destroyed = true;
            }
            else if (obj is Component component)
                component.gameObject.components.Remove(component);
        }
    }
}
