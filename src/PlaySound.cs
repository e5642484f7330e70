/*
 * Gives other scripts one audio helper through the static instance. That instance is set only in
 * Start, so callers must run after it. Every play path checks data_utility's sound or music flag
 * first. Two inspector arrays hold long-running sources that are played or paused as a group when
 * a flag changes. The named Play methods fire one clip at the listener camera's position, and this
 * object's own AudioSource serves as the boost sound, switched by volume alone.
 */
using UnityEngine;
public class PlaySound : MonoBehaviour {
    public Camera audio_listner_camera;
    public AudioSource[] awakeAudioSources;
    public AudioSource[] awakeSoundSources;


    public AudioClip buttonClickSound;
    public AudioClip buttonOneSound;
    public AudioClip buttonTwoSound;
    public AudioClip buttonThreeSound;
    public AudioClip buttonWhooshSound;
    public AudioClip buttonWrongWaySound;
    public AudioClip buttonStatAnimationSound;
    public AudioClip buttonNosPickUpSound;
    AudioSource NosSound;
    public static PlaySound instance;

    // Use this for initialization
    void Start() {
        instance = this;

        BgMusicCheck();
        soundCheck();

        AudioListener.volume = 1;

        // Changing volume in play_boost_sound and off_boost_sound does not start playback, so this
        // source must already be playing for the boost to be heard.
        NosSound = GetComponent<AudioSource>();
    }

    /// <summary>
    /// With loop true, the source plays its own clip through Play, and clip and volume are ignored.
    /// Otherwise the given clip plays once at volume, falling back to the source's own clip.
    /// Nothing plays when both are missing.
    /// </summary>
    public static void PlayEffect(AudioSource audioSrc, AudioClip clip = null, float volume = 1, bool loop = false) {
        if (data_utility.instance.sound == 1) {
            if (loop)
                audioSrc.Play();
            else if (clip) {
                audioSrc.PlayOneShot(clip, volume);
            }
            else if (audioSrc.clip) {
                audioSrc.PlayOneShot(audioSrc.clip, volume);
            }
        }
    }

    public static void PlayOneShot(AudioSource audioSrc, AudioClip clip = null, float volume = 1, bool loop = false) {
        // Behaves exactly like PlayEffect under another name.
        PlayEffect(audioSrc, clip, volume, loop);
    }

    public void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) {
        // AudioSource.PlayClipAtPoint makes a temporary source at position, which is removed when
        // the clip ends.
        if (data_utility.instance.sound == 1 && clip)
            AudioSource.PlayClipAtPoint(clip, position, volume);
    }

    public void BgMusicCheck() {
        if (data_utility.instance.music == 1) {
            // Pause keeps the playback position, so switching music back on resumes each source
            // where it stopped. Empty array slots are skipped.
            for (int i = 0; i < awakeAudioSources.Length; i++) {
                if (awakeAudioSources[i]) {
                    awakeAudioSources[i].Play();
                }
            }
        }
        else {
            for (int i = 0; i < awakeAudioSources.Length; i++) {
                if (awakeAudioSources[i]) {
                    awakeAudioSources[i].Pause();
                }
            }
        }
    }

    public void soundCheck() {
        // Uses the same play-or-pause handling as BgMusicCheck, driven by the sound flag and
        // awakeSoundSources.
        if (data_utility.instance.sound == 1) {
            for (int i = 0; i < awakeSoundSources.Length; i++) {
                if (awakeSoundSources[i]) {
                    awakeSoundSources[i].Play();
                }
            }
        }
        else {
            for (int i = 0; i < awakeSoundSources.Length; i++) {
                if (awakeSoundSources[i]) {
                    awakeSoundSources[i].Pause();
                }
            }
        }
    }

    public void PauseBgMusic() {
        // Pauses the music sources whatever the music flag says. BgMusicCheck restarts them if the
        // flag is 1.
        for (int i = 0; i < awakeAudioSources.Length; i++) {
            if (awakeAudioSources[i]) {
                awakeAudioSources[i].Pause();
            }
        }
    }

    public void PlayButtonSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonClickSound && audio_listner_camera) {
                // The volume argument is the sound flag, which is 1 inside this check, so clips
                // play at full volume. A missing clip or camera only logs a warning.
                AudioSource.PlayClipAtPoint(buttonClickSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayOneSound() {
        if (data_utility.instance.sound == 1) {
            // This method and each later Play method repeat the PlayButtonSound pattern with their
            // own clip.
            if (buttonOneSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonOneSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayTwoSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonTwoSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonTwoSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayThreeSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonThreeSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonThreeSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayWhooshSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonWhooshSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonWhooshSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayWrongWaySound() {
        if (data_utility.instance.sound == 1) {
            if (buttonWrongWaySound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonWrongWaySound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayStatAnimationSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonStatAnimationSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonStatAnimationSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void PlayNosPicUpSound() {
        if (data_utility.instance.sound == 1) {
            if (buttonNosPickUpSound && audio_listner_camera) {
                AudioSource.PlayClipAtPoint(buttonNosPickUpSound, audio_listner_camera.transform.position, data_utility.instance.sound);
            }
            else {
                Debug.LogWarning("Audio Clip Or AudioListner Missing!");
            }
        }
    }

    public void play_boost_sound() {
        // The boost is made audible only when sound is on, but off_boost_sound silences it in
        // every case.
        if (data_utility.instance.sound == 1) {
            NosSound.volume = 1;
        }
    }

    public void off_boost_sound() {
        NosSound.volume = 0;
    }
}
