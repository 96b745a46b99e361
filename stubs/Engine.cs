// A stand-in for the game engine, which is not rebuilt here: scene objects, components, behaviours
// and the frame loop, with only the members that the scripts in src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object of the scene: a name, a shown flag, a transform and its components.
    /// </summary>
    public class GameObject
    {
        /// <summary>
        /// The objects of the loaded scene, in the order they were made.
        /// </summary>
        public static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public string name;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            all.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// A part attached to a scene object.
    /// </summary>
    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Looks at this object first, then at its children, shown or hidden.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(found => found != null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }

        public Vector3 localEulerAngles { get; set; }

        /// <summary>
        /// A direct child by name, shown or hidden; null when there is none.
        /// </summary>
        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }

    /// <summary>
    /// A script: its Awake, Start and Update messages are found by name, private ones included.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Calls the method in the given time, counted in scaled time.
        /// </summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.clock + time));
        }

        public void CancelInvoke()
        {
            Engine.invokes.RemoveAll(invoke => invoke.owner == this);
        }

        /// <summary>
        /// Runs the coroutine at once up to its first yield.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            Coroutine coroutine = new Coroutine(this, (IEnumerator)Call(methodName));
            Engine.coroutines.Add(coroutine);
            coroutine.Resume();
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(coroutine => coroutine.owner == this);
        }

        internal object Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, null);
        }
    }

    /// <summary>
    /// A running coroutine: it goes on in a later frame, once the time it waits for has passed.
    /// </summary>
    internal class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator body;
        private int frame;
        private double due;

        internal Coroutine(MonoBehaviour owner, IEnumerator body)
        {
            this.owner = owner;
            this.body = body;
        }

        internal bool Ready
        {
            get { return Engine.frame > frame && Engine.clock >= due; }
        }

        internal void Resume()
        {
            if (!body.MoveNext())
            {
                Engine.coroutines.Remove(this);
                return;
            }
            frame = Engine.frame;
            due = body.Current is WaitForSeconds wait ? Engine.clock + wait.seconds : 0;
        }
    }

    /// <summary>
    /// The frame loop, run by the host.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour owner, string methodName, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;

        /// <summary>
        /// The scaled time since the host started, in seconds.
        /// </summary>
        internal static double clock;

        /// <summary>
        /// Runs one frame of the given length: a pending scene load, Awake, Start and Update, then the
        /// invokes and coroutines that are due.
        /// </summary>
        public static void Step(float seconds)
        {
            frame++;
            SceneManagement.SceneManager.LoadPending();
            Input.NextFrame();
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            List<Component> components = GameObject.all.SelectMany(gameObject => gameObject.components).ToList();
            foreach (AudioSource audio in components.OfType<AudioSource>().Where(audio => audio.isPlaying))
            {
                audio.time += seconds;
            }

            List<MonoBehaviour> behaviours = components.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started && behaviour.gameObject.activeInHierarchy).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => behaviour.started && behaviour.gameObject.activeInHierarchy))
            {
                behaviour.Call("Update");
            }

            foreach (var invoke in invokes.Where(invoke => invoke.due <= clock).OrderBy(invoke => invoke.due).ToList())
            {
                if (invokes.Remove(invoke))
                {
                    invoke.owner.Call(invoke.methodName);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.Ready)
                {
                    coroutine.Resume();
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scenes are registered by the host under their build index, as code that makes their objects.
    /// </summary>
    public static class SceneManager
    {
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int? pending;

        public static void Register(int sceneBuildIndex, Action build)
        {
            scenes[sceneBuildIndex] = build;
        }

        /// <summary>
        /// Replaces the current scene's objects with that scene at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        internal static void LoadPending()
        {
            if (pending is int index)
            {
                pending = null;
                GameObject.all.Clear();
                Engine.invokes.Clear();
                Engine.coroutines.Clear();
                scenes[index]();
            }
        }
    }
}
