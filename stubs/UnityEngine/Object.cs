// Stand-in for the Unity engine (a host that is not rebuilt): objects, components and scripts,
// with only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Only a null reference counts as false in this stub, whereas Unity's conversion also
        /// gives false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object obj) {
            return !ReferenceEquals(obj, null);
        }
    }

    public class GameObject : Object {
        bool active = true;
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        /// <summary>
        /// Returns the object's own flag, since objects here have no parents; in Unity the value is
        /// also false when a parent is off.
        /// </summary>
        public bool activeInHierarchy { get { return active; } }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            if (active && component is MonoBehaviour script)
                script.Enable();
            return component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        internal List<MonoBehaviour> scripts() {
            return components.OfType<MonoBehaviour>().ToList();
        }

        /// <summary>
        /// Awake runs the first time an object is switched on, OnEnable every time.
        /// </summary>
        public void SetActive(bool value) {
            // Switching off runs no OnDisable in this stub, whereas Unity calls it on each enabled
            // script.
            bool enabling = value && !active;
            active = value;
            if (enabling) {
                foreach (MonoBehaviour script in scripts())
                    script.Enable();
            }
        }

        public static GameObject Find(string name) {
            return Engine.objects.FirstOrDefault(obj => obj.active && obj.name == name);
        }

        /// <summary>
        /// A method that no script has is skipped silently, whereas Unity's SendMessage by default
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string method, object value = null) {
            foreach (MonoBehaviour script in scripts())
                script.Call(method, value);
        }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion localRotation;
        /// <summary>
        /// The same as position in this stub, with no parent, whereas in Unity localPosition is
        /// relative to the parent.
        /// </summary>
        public Vector3 localPosition { get { return position; } set { position = value; } }

        public void Rotate(float x, float y, float z) {
            localRotation.eulerAngles = localRotation.eulerAngles + new Vector3(x, y, z);
        }
    }

    public class MonoBehaviour : Component {
        bool awake;
        internal bool started;

        internal void Enable() {
            if (!awake) {
                awake = true;
                Call("Awake");
            }
            Call("OnEnable");
        }

        /// <summary>
        /// Runs a script's own method by name, public or not; as in the engine, an error is logged
        /// and the frame goes on.
        /// </summary>
        internal object Call(string method, object value = null) {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try {
                return info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { value }, null);
            }
            catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
                return null;
            }
        }

        public void Invoke(string method, float time) {
            Engine.invokes.Add(new Engine.Timer { script = this, method = method, at = Engine.now + time });
        }

        public void StartCoroutine(string method) {
            Engine.Step(new Engine.Timer { script = this, routine = (IEnumerator)Call(method) });
        }

        public void StopAllCoroutines() {
            Engine.routines.RemoveAll(timer => ReferenceEquals(timer.script, this));
        }
    }

    /// <summary>
    /// The engine's loop: the host builds a scene after Reset and runs it one frame at a time.
    /// </summary>
    public static class Engine {
        internal class Timer {
            public MonoBehaviour script;
            public string method;
            public IEnumerator routine;
            public double at;
            public int frame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Timer> invokes = new List<Timer>();
        internal static List<Timer> routines = new List<Timer>();
        internal static double now;
        static int frame;

        public static void Reset(string data_path) {
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            now = Time.time = 0;
            Time.timeScale = 1;
            QualitySettings.SetQualityLevel(5);
            Application.Reset(data_path);
            PlayerPrefs.prefs = null;
        }

        static bool due(Timer timer) {
            return now + 1e-4 >= timer.at;
        }

        internal static void Step(Timer timer) {
            if (timer.routine != null && timer.routine.MoveNext()) {
                WaitForSeconds wait = timer.routine.Current as WaitForSeconds;
                timer.at = now + (wait != null ? wait.seconds : 0);
                timer.frame = frame;
                routines.Add(timer);
            }
        }

        /// <summary>
        /// One frame: time moves on by dt, then Start, Update, due Invokes and coroutines run, and
        /// a pressed key is let go.
        /// </summary>
        public static void Frame(float dt) {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            List<MonoBehaviour> scripts = objects.Where(obj => obj.activeSelf).SelectMany(obj => obj.scripts()).ToList();
            foreach (MonoBehaviour script in scripts.Where(script => !script.started).ToList()) {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts.Where(script => script.gameObject.activeSelf))
                script.Call("Update");
            foreach (Timer timer in invokes.Where(due).OrderBy(timer => timer.at).ToList()) {
                invokes.Remove(timer);
                timer.script.Call(timer.method);
            }
            foreach (Timer timer in routines.ToList()) {
                if (!timer.script.gameObject.activeSelf)
                    routines.Remove(timer);
                else if (timer.frame < frame && due(timer)) {
                    routines.Remove(timer);
                    Step(timer);
                }
            }
            Input.down = null;
        }
    }
}
