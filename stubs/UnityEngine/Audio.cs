// Stand-in for the Unity engine (a host that is not rebuilt): sound and the UI parts, with only
// the members that src/ and the host call. A sound prints one line instead of being heard.
using System;

namespace UnityEngine {
    public class AudioClip : Object { }

    public static class AudioListener {
        public static float volume = 1;
    }

    public class AudioSource : Component {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        public void Play() {
            isPlaying = true;
            Console.WriteLine("audio: " + name + " plays");
        }

        public void Pause() {
            isPlaying = false;
            Console.WriteLine("audio: " + name + " paused");
        }

        public void PlayOneShot(AudioClip clip, float volume) {
            Console.WriteLine("sound: " + clip.name + " on " + name + ", volume " + volume);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
            Console.WriteLine("sound: " + clip.name + " at " + position + ", volume " + volume);
        }
    }
}

namespace UnityEngine.UI {
    public class Dropdown : Component {
        public int value;
    }

    public class Image : Component {
        public float fillAmount = 1;
    }
}
