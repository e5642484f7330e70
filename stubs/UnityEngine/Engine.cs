// Stand-in for the Unity engine (a host that is not rebuilt): values, physics parts, settings,
// time, input and the player's surroundings, with only the members that src/ and the host call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() {
            return "(" + x + ", " + y + ", " + z + ")";
        }
    }

    /// <summary>
    /// Kept as Euler degrees, which is all that is turned or shown.
    /// </summary>
    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public static class Mathf {
        public static float PingPong(float t, float length) {
            return length - Math.Abs(t % (2 * length) - length);
        }
    }

    public enum RigidbodyConstraints { None, FreezeAll }

    /// <summary>
    /// Holds the settings only: nothing falls without the physics engine.
    /// </summary>
    public class Rigidbody : Component {
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class Collider : Component { }

    public class Collision {
        public GameObject gameObject;
    }

    public class Camera : Component { }

    public class AnimationState {
        public float speed = 1, time, length = 0.5f;
    }

    /// <summary>
    /// Every clip lasts half a second; playing one shows nothing outside the scene.
    /// </summary>
    public class Animation : Component {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Any clip name gives a state in this stub, made on first use with speed 1 and length 0.5,
        /// whereas Unity returns null for a name the Animation has no clip for.
        /// </summary>
        public AnimationState this[string clip] {
            get {
                if (!states.ContainsKey(clip))
                    states[clip] = new AnimationState();
                return states[clip];
            }
        }

        public void Play(string clip) { }
    }

    public class HideInInspectorAttribute : Attribute { }

    public class WaitForSeconds {
        public float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Time {
        public static float time, deltaTime, timeScale = 1;
    }

    public enum KeyCode { None, Escape }

    public static class Input {
        public static KeyCode? down;

        public static bool GetKeyDown(KeyCode key) {
            return down == key;
        }
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Screen {
        public static int sleepTimeout;
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine("log: " + message);
        }

        public static void LogWarning(object message) {
            Console.WriteLine("warning: " + message);
        }
    }

    public static class QualitySettings {
        static int level;

        public static int GetQualityLevel() {
            return level;
        }

        public static void SetQualityLevel(int value) {
            level = Math.Clamp(value, 0, 5);
        }
    }

    public static class Application {
        public static string persistentDataPath, loadedLevelName;
        public static bool hasQuit;

        internal static void Reset(string data_path) {
            persistentDataPath = data_path ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "racing_menu");
            Directory.CreateDirectory(persistentDataPath);
            loadedLevelName = null;
            hasQuit = false;
        }

        public static void OpenURL(string url) {
            Console.WriteLine("open link: " + url);
        }

        /// <summary>
        /// Only records and prints the name, and the current scene's objects stay and keep running,
        /// whereas Unity replaces the scene.
        /// </summary>
        public static void LoadLevel(string level) {
            loadedLevelName = level;
            Console.WriteLine("load scene: " + level);
        }

        /// <summary>
        /// Only sets hasQuit, which the host's loop checks, whereas Unity closes the application.
        /// </summary>
        public static void Quit() {
            hasQuit = true;
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// Whole numbers by key, kept as key=value lines in persistentDataPath/prefs.txt.
    /// </summary>
    public static class PlayerPrefs {
        internal static Dictionary<string, int> prefs;

        static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, int> all {
            get {
                if (prefs == null)
                    prefs = File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();
                return prefs;
            }
        }

        public static void SetInt(string key, int value) {
            all[key] = value;
        }

        public static int GetInt(string key) {
            int value;
            return all.TryGetValue(key, out value) ? value : 0;
        }

        public static void Save() {
            File.WriteAllLines(file, all.Select(pair => pair.Key + "=" + pair.Value));
        }
    }
}
