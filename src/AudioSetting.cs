/*
 * Copies the stored sound and music flags into static ints when the scene starts, and saves
 * flipped copies of them to PlayerPrefs on request.
 */
using UnityEngine;

public class AudioSetting : MonoBehaviour {
    public static int background = 1;
    public static int soundEffects = 1;

    void Start() {
        AudioListener.volume = 0;
        soundEffects = data_utility.instance.sound;
        background = data_utility.instance.music;

        AudioListener.volume = 1;
    }

    public static int ToggleSaveSoundEffectsSettings() {
        // With soundEffects at 1, this stores 0 and returns 0. The static field itself keeps its
        // old value.
        PlayerPrefs.SetInt("SFX", 1 - soundEffects);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("SFX");
    }

    public static int ToggleSaveBackgroundSoundSettings() {
        PlayerPrefs.SetInt("BackgroundSound", 1 - background);
        PlayerPrefs.Save();
        return PlayerPrefs.GetInt("BackgroundSound");
    }
}
