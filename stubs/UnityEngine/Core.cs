// Stand-in for the Unity engine, not Unity's code: the objects, components and player loop that the
// scripts in src/ call, written from those calls. The host (example/) drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Clones the whole hierarchy: every clone has its own components with the original's values.
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            // Unlike Unity's Instantiate, the clone keeps the original's name without "(Clone)",
            // and no Awake or OnEnable runs.
            GameObject clone = original.Clone();
            clone.transform.SetParent(parent);
            return clone;
        }

        // Takes effect at the end of the frame.
        public static void Destroy(GameObject obj) => Engine.toDestroy.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(typeof(Transform));
            transform.SetParent(null);
            foreach (Type type in components) AddComponent(type);
        }

        /// <summary>
        /// Only the flag changes; Unity would also call OnEnable or OnDisable on the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Only objects that are active in the hierarchy are found.
        public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

        // Calls the method of that name, of any access, on every script of this object.
        public void SendMessage(string methodName)
        {
            // A method no script has is skipped silently; Unity, by default, logs an error when no
            // receiver is found.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName);
        }

        internal GameObject Clone()
        {
            var clone = new GameObject(name) { activeSelf = activeSelf };
            clone.transform.localPosition = transform.localPosition;
            clone.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components.Skip(1))
            {
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            foreach (Transform child in transform.children) child.gameObject.Clone().transform.SetParent(clone.transform);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    // Positions are plain offsets: position is the parent's position plus localPosition.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Vector3 localPosition { get; set; }
        public Vector3 eulerAngles { get; set; }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            // localPosition is kept, so the world position moves with the new parent; Unity's
            // one-argument SetParent keeps the world position instead.
            Siblings().Remove(this);
            parent = newParent;
            Siblings().Add(this);
        }

        internal List<Transform> Siblings() => parent == null ? Engine.roots : parent.children;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        internal void Call(string methodName) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    // The player loop and the scene list, driven by the host.
    public static class Engine
    {
        // The build settings: the code that builds each scene, by build index.
        public static readonly List<Action> scenes = new List<Action>();
        public static float time { get; private set; }
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(IEnumerator routine, object wait, float due)> routines = new List<(IEnumerator, object, float)>();

        internal static void LoadScene(int index)
        {
            // The scene is built at once, while Unity's SceneManager.LoadScene completes in the
            // next frame; old objects get no OnDestroy.
            roots.Clear();
            toDestroy.Clear();
            invokes.Clear();
            routines.Clear();
            scenes[index]();
        }

        // Every object that is active in the hierarchy, parents before their children.
        public static List<GameObject> Active()
        {
            var found = new List<GameObject>();
            void Visit(Transform t)
            {
                if (!t.gameObject.activeSelf) return;
                found.Add(t.gameObject);
                t.children.ForEach(Visit);
            }
            roots.ForEach(Visit);
            return found;
        }

        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            // Start is the only per-script method this loop calls; Unity would also call each
            // script's Update every frame.
            foreach (MonoBehaviour behaviour in Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (Rigidbody body in Active().Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null)) body.Step(deltaTime);
            foreach (var invoke in invokes.Where(i => i.due <= time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(invoke);
                invoke.behaviour.Call(invoke.method);
            }
            Continue(r => r.wait == null ? r.due < time : !(r.wait is WaitForEndOfFrame) && r.due <= time);
            Continue(r => r.wait is WaitForEndOfFrame);
            foreach (GameObject obj in toDestroy) obj.transform.Siblings().Remove(obj.transform);
            toDestroy.Clear();
        }

        static void Continue(Func<(IEnumerator routine, object wait, float due), bool> isDue)
        {
            foreach (var waiting in routines.Where(isDue).ToList())
            {
                routines.Remove(waiting);
                Resume(waiting.routine);
            }
        }

        // Runs the coroutine up to its next yield; null waits for the next frame.
        internal static void Resume(IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            object wait = routine.Current;
            routines.Add((routine, wait, time + (wait is WaitForSeconds seconds ? seconds.seconds : 0)));
        }
    }
}
