// Stand-in for the bought car-physics asset (not rebuilt): only the car's sound, on its own
// AudioSource.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour {
    public void sound_off() {
        GetComponent<AudioSource>().Pause();
    }

    public void SoundsInitialize() {
        GetComponent<AudioSource>().Play();
    }
}
