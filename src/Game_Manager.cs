/*
 * Static flags and a next-level name for other scripts to read, plus a message that switches the
 * respawn dialogue on or off.
 */
using UnityEngine;

public class Game_Manager : MonoBehaviour {
    public static bool isLoadingADShow;
    public static bool isLevelShow;
    public static string next_level;
    public static Game_Manager instance;

    public GameObject respawn_dialogue;

    void Start() {
        instance = this;
    }

    public void Respawn_dialogue(bool status) {
        respawn_dialogue.SetActive(status);
    }
}
