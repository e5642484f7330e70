/*
 * Runs the main menu. Start matches the music and sound icons to data_utility, then opens either
 * the level list or the menu depending on Game_Manager.isLevelShow. It also applies the stored
 * quality level and enables input after one second. Panels swap through legacy Animation clips
 * played forward, or backward from their end, and Invoke times each outgoing panel's hide and the
 * next panel's show by clip length. isClickable blocks clicks and Escape for 1.9 s during most
 * swaps. Each setting change goes through data_utility.save_data and load_file before PlaySound
 * applies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Manager : MonoBehaviour {
    /// <summary>
    /// Set true when Escape opens the quit dialog. The paths that close the level list, settings or
    /// the quit dialog leave it false.
    /// </summary>
    bool isEscape;
    public GameObject menu;
    public GameObject quitDialogue;
    public GameObject levelsDialogue;
    public GameObject settingDialogue;
    public GameObject settingBar;
    public GameObject loading_panel;

    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject musicOn;
    public GameObject musicOff;
    public GameObject car;

    public Dropdown quality_dropdown;

    int current_quality_value = -1;
    /// <summary>
    /// Stays false until the Invoke at the end of Start sets it one second later, so early clicks
    /// are ignored.
    /// </summary>
    bool isClickable;

    void Start() {
        // Invoke delays and the legacy clips follow time scale, so time scale is set to 1 before
        // anything is scheduled.
        Time.timeScale = 1;
        isEscape = false;

        // Only 0 and 1 switch the icons. Any other stored value leaves them as laid out in the
        // scene.
        if (data_utility.instance.music == 1) {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
        else if (data_utility.instance.music == 0) {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }


        if (data_utility.instance.sound == 1) {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else if (data_utility.instance.sound == 0) {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }

        // With isLevelShow set, the screen opens on the level list, and the menu and large native
        // ad are hidden.
        if (Game_Manager.isLevelShow) {
            levelsDialogue.SetActive(true);
            menu.SetActive(false);

            PlaySound.instance.PlayButtonSound();

            //applovin
            hide_NativeLarge();
        }
        else {
            menu.SetActive(true);
            levelsDialogue.SetActive(false);
            settingDialogue.SetActive(false);
            quitDialogue.SetActive(false);
        }

        //applovin
        show_NativeSmall();

        // current_quality_value starts at -1, below every level, so the stored quality is always
        // applied and shown on the dropdown.
        if (current_quality_value != QualitySettings.GetQualityLevel()) {
            QualitySettings.SetQualityLevel(data_utility.instance.quality_value);
            current_quality_value = data_utility.instance.quality_value;
            quality_dropdown.value = current_quality_value;
        }

        Invoke("isClickable_setTrue", 1);

        // Keeps the screen from dimming or sleeping while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {    //source :- computer
            // Escape is ignored while the loading panel is up or during a transition lockout.
            if (!loading_panel.activeInHierarchy) {
                if (isClickable) {
                    // isEscape flips first. True takes the branch that closes a panel or opens the
                    // quit dialog; false closes the quit dialog.
                    isEscape = !isEscape;
                    if (isEscape) {
                        if (levelsDialogue.activeInHierarchy) {
                            isClickable = false;
                            Invoke("isClickable_setTrue", 1.9f);
                            levels_animation(false);
                            // The menu starts playing in once the levels clip has run out, so the
                            // two panels do not overlap.
                            Invoke("enable_menu", levelsDialogue.GetComponent<Animation>()["levels"].length);
                            // Reset so that the next Escape takes this branch again, not the
                            // quit-closing branch.
                            isEscape = false;
                        }
                        else if (settingDialogue.activeInHierarchy) {
                            // Settings close at once, with no animation and no lockout.
                            settingDialogue.SetActive(false);
                            menu.SetActive(true);
                            isEscape = false;
                        }
                        else {
                            // No other panel is open, so the menu plays out and the quit dialog
                            // plays in after the menu clip length. The large native ad is shown,
                            // and a further ad call follows 1.2 s later.
                            isClickable = false;
                            Invoke("isClickable_setTrue", 1.9f);
                            menu_animation(false);
                            Invoke("enable_quit", menu.GetComponent<Animation>()["menu"].length);

                            //applovin
                            show_NativeLarge();
                            Invoke("unity_orApplovin", 1.2f);
                        }
                        PlaySound.instance.PlayButtonSound();
                    }
                    else {
                        // On the second Escape the quit dialog reverses. disable_quit brings the
                        // menu back when that clip ends, and enable_menu is scheduled here as
                        // well.
                        isClickable = false;
                        Invoke("isClickable_setTrue", 1.9f);
                        quit_animation(false);
                        Invoke("enable_menu", quitDialogue.GetComponent<Animation>()["quit_panel"].length);
                        PlaySound.instance.PlayButtonSound();

                        //applovin
                        hide_NativeLarge();

                    }
                }
            }
        }
    }

    void isClickable_setTrue() {
        isClickable = true;
    }

    void isClickable_setFalse() {
        isClickable = false;
    }

    void menu_animation(bool isFWD) {
        // Backward playback sets speed to -1 and starts at the clip end, so the same clip serves
        // as the exit. The panel is switched off after one full clip length.
        Animation anim = menu.GetComponent<Animation>();
        if (!isFWD) {
            anim["menu"].speed = -1;
            anim["menu"].time = anim["menu"].length;
            anim.Play("menu");

            Invoke("disable_menu", anim["menu"].length);
        }
        else {
            // The panel is switched on before playing, since an inactive object does not run its
            // Animation.
            menu.SetActive(true);
            anim["menu"].speed = 1;
            anim["menu"].time = 0;
            anim.Play("menu");
        }
    }

    void disable_menu() {
        menu.SetActive(false);
    }

    void enable_menu() {
        menu_animation(true);
    }

    void quit_animation(bool isFWD) {
        Animation anim = quitDialogue.GetComponent<Animation>();
        if (!isFWD) {
            anim["quit_panel"].speed = -1;
            anim["quit_panel"].time = anim["quit_panel"].length;
            anim.Play("quit_panel");

            Invoke("disable_quit", anim["quit_panel"].length);
        }
        else {
            quitDialogue.SetActive(true);
            anim["quit_panel"].speed = 1;
            anim["quit_panel"].time = 0;
            anim.Play("quit_panel");
        }
    }

    void disable_quit() {
        quitDialogue.SetActive(false);
        // Hiding the quit dialog also plays the menu back in; this is how noButton restores the
        // menu.
        menu_animation(true);
    }

    void enable_quit() {
        quit_animation(true);
    }

    //levels
    void levels_animation(bool isFWD) {
        Animation anim = levelsDialogue.GetComponent<Animation>();
        if (!isFWD) {
            anim["levels"].speed = -1;
            anim["levels"].time = anim["levels"].length;
            anim.Play("levels");

            Invoke("disable_levels", anim["levels"].length);
        }
        else {
            levelsDialogue.SetActive(true);
            anim["levels"].speed = 1;
            anim["levels"].time = 0;
            anim.Play("levels");
        }
    }

    void disable_levels() {
        levelsDialogue.SetActive(false);
    }

    void enable_levels() {
        levels_animation(true);
    }

    void show_NativeSmall() {
        AdsManager.Instance.ShowBannerAtTop_left();
    }

    void show_NativeLarge() {
        AdsManager.Instance.nativeaddLarge();
    }
    void hide_NativeLarge() {
        AdsManager.Instance.Nativealargedestroy();
    }
    void unity_orApplovin() {
        AdsManager.Instance.ShowUnityAddAndApplovin();
    }
    public void play() {
        if (isClickable) {
            isClickable = false;
            menu_animation(false);
            // The level list plays in once the menu clip finishes, and input stays locked for 1.9
            // s.
            Invoke("enable_levels", menu.GetComponent<Animation>()["menu"].length);
            Invoke("isClickable_setTrue", 1.9f);

            PlaySound.instance.PlayButtonSound();
            //Applovin
            hide_NativeLarge();
        }


    }

    public void more() {
        if (isClickable) {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
            PlaySound.instance.PlayButtonSound();
        }
    }

    public void share() {
        if (isClickable) {
            SocialNetworks.ShareURL("Impossible Tracks Stunt Racing", "https://play.google.com/store/apps/details?id=com.impossible.tracks.stunt.racing");

            PlaySound.instance.PlayButtonSound();
        }
    }

    /// <summary>
    /// Unlike the other buttons, this one runs even while isClickable is false.
    /// </summary>
    public void fbShare() {

        Application.OpenURL("");

        PlaySound.instance.PlayButtonSound();
    }

    public void setting() {
        if (isClickable) {
            settingBar.SetActive(true);

            PlaySound.instance.PlayButtonSound();
        }
    }

    public void backToMenu() {
        if (isClickable) {
            // The level list plays out and the menu plays in after the levels clip length.
            // Settings are hidden at once.
            levels_animation(false);
            Invoke("enable_menu", levelsDialogue.GetComponent<Animation>()["levels"].length);
            settingDialogue.SetActive(false);

            PlaySound.instance.PlayButtonSound();
        }
    }

    public void noButton() {
        if (isClickable) {
            // Resetting isEscape keeps the next Escape on the opening branch. The menu returns
            // through disable_quit when the quit clip ends.
            isEscape = false;
            quit_animation(false);
            PlaySound.instance.PlayButtonSound();

            //Applovin
            hide_NativeLarge();
        }
    }

    public void yesButton() {
        if (isClickable) {
            Application.Quit();
            PlaySound.instance.PlayButtonSound();
        }
    }

    public void sound(bool status) {
        // Each branch writes the flag, saves it and reloads it. soundCheck then plays or pauses
        // the looped effect sources, and an assigned car has its sounds muted or restarted.
        if (!status) {
            data_utility.instance.sound = 0;
            data_utility.instance.save_data();
            data_utility.instance.load_file();

            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlaySound.instance.soundCheck();

            if (car) {
                car.GetComponent<RCCCarControllerV2>().sound_off();
            }
        }
        else {
            data_utility.instance.sound = 1;
            data_utility.instance.save_data();
            data_utility.instance.load_file();

            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlaySound.instance.soundCheck();

            if (car) {
                car.GetComponent<RCCCarControllerV2>().SoundsInitialize();
            }

        }
        // PlayButtonSound checks the new flag, so turning sound off plays no click and turning it
        // on does.
        PlaySound.instance.PlayButtonSound();

    }

    public void music(bool status) {
        if (!status) {
            data_utility.instance.music = 0;
            data_utility.instance.save_data();
            data_utility.instance.load_file();


            // BgMusicCheck reads the flag just saved: 0 pauses the music sources and 1 plays them.
            PlaySound.instance.BgMusicCheck();

            musicOff.SetActive(!status);
            musicOn.SetActive(status);
        }
        else {
            data_utility.instance.music = 1;
            data_utility.instance.save_data();
            data_utility.instance.load_file();

            PlaySound.instance.BgMusicCheck();


            musicOff.SetActive(!status);
            musicOn.SetActive(status);
        }

        PlaySound.instance.PlayButtonSound();
    }

    public void quality_Setting() {

        // Dropdown indexes 0 to 5 map straight to quality levels. Any other index changes no level
        // but is still saved below.
        switch (quality_dropdown.value) {
            case 0:
                QualitySettings.SetQualityLevel(0);
                break;

            case 1:
                QualitySettings.SetQualityLevel(1);
                break;

            case 2:
                QualitySettings.SetQualityLevel(2);
                break;

            case 3:
                QualitySettings.SetQualityLevel(3);
                break;

            case 4:
                QualitySettings.SetQualityLevel(4);
                break;

            case 5:
                QualitySettings.SetQualityLevel(5);
                break;
        }

        current_quality_value = quality_dropdown.value;

        // Start reads quality_value back, so the choice is applied again when this menu next
        // starts.
        data_utility.instance.quality_value = quality_dropdown.value;
        data_utility.instance.save_data();
        data_utility.instance.load_file();

        PlaySound.instance.PlayButtonSound();
    }
}
