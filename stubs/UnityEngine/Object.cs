// Stands in for the Unity engine: scene objects, components and scripts, with only the members the
// game's scripts call. EngineHost plays the engine's player loop over them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        /// <summary>
        /// A destroyed object is false, and == null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj) => !ReferenceEquals(obj, null) && !obj.destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (!a && !b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object obj && this == obj;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// The copy's scripts get Awake and Start at the next EngineHost.Step, whereas Unity runs
        /// Awake inside Instantiate.
        /// </summary>
        public static GameObject Instantiate(GameObject original) => original.Clone(original.name + "(Clone)", null);

        /// <summary>
        /// The rotation is ignored in this stub; Unity gives the copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = Instantiate(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => EngineHost.destroyQueue.Add(obj);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform { get; }
        bool active = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineHost.Objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Awake waits for the next EngineHost.Step here; Unity calls it within AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Inactive objects are passed over unless includeInactive is set.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) where T : Component =>
            !includeInactive && !activeInHierarchy ? null
            : GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>(includeInactive)).FirstOrDefault(c => c is not null);

        /// <summary>
        /// Matches the whole name only; Unity also takes a path of parent and child names joined by
        /// a slash.
        /// </summary>
        public static GameObject Find(string name) => EngineHost.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal GameObject Clone(string cloneName, Transform parent)
        {
            var copy = new GameObject(cloneName) { tag = tag, active = active };
            copy.transform.position = transform.position;
            copy.transform.parent = parent;
            copy.components.AddRange(components.Where(c => c is not Transform).Select(c => c.CloneFor(copy)));
            foreach (var child in transform.children)
                child.gameObject.Clone(child.gameObject.name, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }

        /// <summary>
        /// The engine's own work for this component in each frame, before the scripts' Update.
        /// </summary>
        internal virtual void EngineUpdate()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Routine> routines = new List<Routine>();

        /// <summary>
        /// Returns nothing, unlike Unity's StartCoroutine, which returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => EngineHost.Advance(this, new Routine { body = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineHost.Call(this, methodName));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineHost.Advance(this, new Routine { body = Repeat(methodName, time, repeatRate), invoke = methodName });

        public void CancelInvoke(string methodName)
        {
            foreach (var routine in routines.Where(r => r.invoke == methodName))
                routine.stopped = true;
            routines.RemoveAll(r => r.stopped);
        }

        /// <summary>
        /// Writes to the console, where Unity routes print through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);

        IEnumerator Repeat(string methodName, float time, float repeatRate)
        {
            yield return new WaitForSeconds(time);
            while (true)
            {
                EngineHost.Call(this, methodName);
                yield return new WaitForSeconds(repeatRate);
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (MonoBehaviour)base.CloneFor(owner);
            copy.awoken = copy.started = false;
            copy.routines = new List<Routine>();
            return copy;
        }
    }

    /// <summary>
    /// A running coroutine or InvokeRepeating: it resumes in a later frame once scaled time reaches
    /// resumeAt.
    /// </summary>
    internal class Routine
    {
        public IEnumerator body;
        public string invoke;
        public bool stopped;
        public int frame;
        public float resumeAt;
    }

    /// <summary>
    /// Keeps its world position; children follow their parent's moves. No rotation here.
    /// </summary>
    public class Transform : Component
    {
        Vector3 world;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => world;
            set
            {
                var move = value - world;
                world = value;
                foreach (var child in children)
                    child.position += move;
            }
        }

        public Vector3 localPosition
        {
            get => parent ? world - parent.world : world;
            set => position = parent ? parent.world + value : value;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Does nothing in this stub; Unity turns the transform to face the point.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
        }

        public void LookAt(Transform target)
        {
        }
    }
}
