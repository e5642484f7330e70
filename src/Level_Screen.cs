/*
 * Runs the level-select screen. Shortly after start, unlock flags hide the matching lock overlays,
 * and the level named by Game_Manager.next_level is switched on when the loading-ad flag is set.
 * Load_level turns away locked or closed levels. Otherwise it shows the loading panel, records the
 * name in Store_Manager.selected_level and loads the Store scene four seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class Level_Screen : MonoBehaviour {

    public GameObject[] _levels;
    public GameObject[] locked_level;

    public GameObject loadingPanel;
    public GameObject more_levels_text;
    static private Dictionary<string, int> ap;

    void Start() {
        // The 0.01 s gap fixes the order: overlays are cleared before the selected level is shown.
        Invoke("get_unlocked_levels", 0.1f);
        Invoke("level_selected", 0.11f);
    }

    void get_unlocked_levels() {
        // A flag of 1 hides the overlay at the index one below the level number, so locked_level
        // needs six entries. Level7 has no overlay here.
        if (data_utility.instance.level1 == 1)
            locked_level[0].SetActive(false);

        if (data_utility.instance.level2 == 1)
            locked_level[1].SetActive(false);

        if (data_utility.instance.level3 == 1)
            locked_level[2].SetActive(false);

        if (data_utility.instance.level4 == 1)
            locked_level[3].SetActive(false);

        if (data_utility.instance.level5 == 1)
            locked_level[4].SetActive(false);

        if (data_utility.instance.level6 == 1)
            locked_level[5].SetActive(false);
    }

    void level_selected() {
        if (Game_Manager.isLoadingADShow) {
            // Searches _levels, since GameObject.Find skips the inactive object this switches on.
            foreach (GameObject level in _levels) {
                if (level.name == Game_Manager.next_level)
                    level.SetActive(true);
            }
        }
    }

    void hide_text() {
        if (more_levels_text) {
            more_levels_text.SetActive(false);
        }
    }

    public void Load_level(string level_name) {
        // A name that matches no case skips the unlock check and loads.
        switch (level_name) {
            case "Level1":
                if (data_utility.instance.level1 != 1)
                    return;
                break;

            case "Level2":
                if (data_utility.instance.level2 != 1)
                    return;
                break;

            case "Level3":
                if (data_utility.instance.level3 != 1)
                    return;
                break;

            case "Level4":
                if (data_utility.instance.level4 != 1)
                    return;
                break;

            case "Level5":
                if (data_utility.instance.level5 != 1)
                    return;
                break;

            case "Level6":
                if (data_utility.instance.level6 != 1)
                    return;
                break;

            case "Level7":
                if (data_utility.instance.level7 != 1)
                    return;
                // Level7 shows more_levels_text for one second through hide_text, then goes on to
                // load like the others.
                if (more_levels_text) {
                    more_levels_text.SetActive(true);
                }
                Invoke("hide_text", 1f);
                break;

            // Level8 through Level12 always return, so those names never load.
            case "Level8":
                return;

            case "Level9":
                return;

            case "Level10":
                return;

            case "Level11":
                return;

            case "Level12":
                return;
        }

        if (loadingPanel) {
            loadingPanel.SetActive(true);
        }
        // selected_level is set here, before the Store scene loads four seconds later; the loading
        // panel stays on screen during that wait.
        Store_Manager.selected_level = level_name;
        Invoke("start_level", 4);
        if (Game_Manager.isLoadingADShow) {
            // Clearing the flag limits the interstitial to one request each time the flag is set.
            // The request goes out 0.5 s after the click.
            Game_Manager.isLoadingADShow = false;
            //Admob
            Invoke("show_admob_int", 0.5f);
        }
        PlaySound.instance.PlayButtonSound();
    }

    void start_level() {
        Application.LoadLevel("Store");
    }

    void show_admob_int() {
        AdsManager.Instance.ShowInterstitial();
    }
}
