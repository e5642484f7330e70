// The host: does the engine's part. It builds the menu scene in code, as the scene file would,
// then turns typed lines into what a player does, one command a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    /// <summary>
    /// Every object made through add is kept here by name, and Run and the tests find objects only
    /// through this map. An unknown name throws KeyNotFoundException, which Main prints. Adding a
    /// second object under the same name replaces the entry, but the first object still runs in the
    /// engine.
    /// </summary>
    public static Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();

    static GameObject add(string name, bool active = true) {
        GameObject obj = new GameObject(name);
        // This is set before any component is added. On an object that starts off, scripts added
        // later get neither Awake nor OnEnable until SetActive(true), so panels such as Levels
        // wake only when shown.
        obj.SetActive(active);
        scene[name] = obj;
        return obj;
    }

    static GameObject[] add_all(string name, int count) {
        // Names are numbered from 1, so add_all("Lock", 7) makes Lock1 to Lock7.
        return Enumerable.Range(1, count).Select(i => add(name + i)).ToArray();
    }

    static AudioClip clip(string name) {
        return new AudioClip { name = name };
    }

    /// <summary>
    /// A block sits at (x, 2, 0) with gravity off and every axis frozen, and its rigid_fall is
    /// given the same x and y.
    /// </summary>
    static GameObject block(string name, float x) {
        GameObject obj = add(name);
        obj.transform.position = new Vector3(x, 2, 0);
        Rigidbody body = obj.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.constraints = RigidbodyConstraints.FreezeAll;
        rigid_fall fall = obj.AddComponent<rigid_fall>();
        fall.x = x;
        fall.y = 2;
        return obj;
    }

    static rotate_ mover(string name, rotate_.status status) {
        rotate_ rotate = add(name).AddComponent<rotate_>();
        rotate.obj_status = status;
        return rotate;
    }

    /// <summary>
    /// A fresh engine with its save folder (null: the default one), the scene, and its first frame.
    /// </summary>
    public static void Build(string data_path = null) {
        // Reset runs before anything is built. It empties the engine's objects, timers and prefs
        // cache and sets quality to 5, so the old scene's scripts stop running and data_utility
        // starts from a known level.
        Engine.Reset(data_path);
        scene.Clear();
        // A script on an active object runs Awake and OnEnable inside AddComponent, so objects
        // wake in the order they are added. data_utility therefore loads its save file before any
        // later script wakes.
        add("Data").AddComponent<data_utility>();
        add("Ads").AddComponent<AdsManager>();
        Camera camera = add("Camera").AddComponent<Camera>();
        AudioSource music = add("Music").AddComponent<AudioSource>();
        AudioSource ambience = add("Ambience").AddComponent<AudioSource>();
        GameObject sound = add("Sound");
        PlaySound play_sound = sound.AddComponent<PlaySound>();
        sound.AddComponent<AudioSetting>();
        sound.AddComponent<AudioSource>();
        // These fields are set after AddComponent, so PlaySound's Awake has already run without
        // them. Only Start, at the first frame below, sees them; the same holds for every script
        // set up this way.
        play_sound.audio_listner_camera = camera;
        play_sound.awakeAudioSources = new[] { music };
        play_sound.awakeSoundSources = new[] { ambience };
        play_sound.buttonClickSound = clip("click");
        play_sound.buttonOneSound = clip("one");
        play_sound.buttonTwoSound = clip("two");
        play_sound.buttonThreeSound = clip("three");
        play_sound.buttonWhooshSound = clip("whoosh");
        play_sound.buttonWrongWaySound = clip("wrong_way");
        play_sound.buttonStatAnimationSound = clip("stat");
        play_sound.buttonNosPickUpSound = clip("nos");

        GameObject menu = add("MainMenu");
        menu.AddComponent<Animation>();
        GameObject quit = add("QuitPanel", false);
        quit.AddComponent<Animation>();
        GameObject levels = add("Levels", false);
        levels.AddComponent<Animation>();
        // Levels is off, so Level_Screen sleeps until Levels is switched on, and by then the
        // fields below are filled.
        Level_Screen level_screen = levels.AddComponent<Level_Screen>();
        GameObject settings = add("Settings", false);
        GameObject setting_bar = add("SettingBar", false);
        GameObject loading = add("Loading", false);
        GameObject sound_on = add("SoundOn"), sound_off = add("SoundOff"), music_on = add("MusicOn"), music_off = add("MusicOff");
        GameObject car = add("Car");
        car.AddComponent<RCCCarControllerV2>();
        car.AddComponent<AudioSource>();
        Dropdown quality = add("Quality").AddComponent<Dropdown>();
        level_screen._levels = add_all("Level", 12);
        level_screen.locked_level = add_all("Lock", 7);
        level_screen.loadingPanel = loading;
        level_screen.more_levels_text = add("MoreLevels", false);

        Menu_Manager menu_manager = add("Menu").AddComponent<Menu_Manager>();
        menu_manager.menu = menu;
        menu_manager.quitDialogue = quit;
        menu_manager.levelsDialogue = levels;
        menu_manager.settingDialogue = settings;
        menu_manager.settingBar = setting_bar;
        menu_manager.loading_panel = loading;
        menu_manager.soundOn = sound_on;
        menu_manager.soundOff = sound_off;
        menu_manager.musicOn = music_on;
        menu_manager.musicOff = music_off;
        menu_manager.car = car;
        menu_manager.quality_dropdown = quality;

        GameObject player = add("Player");
        player.tag = "Player";
        player.AddComponent<Collider>();
        GameObject track1 = add("Track1");
        GameObject track2 = add("Track2", false);
        environment_activator activator = add("Checkpoint").AddComponent<environment_activator>();
        activator.disable_objects = track1;
        activator.upcoming_objects = track2;
        GameObject[] blocks = { block("Block1", 0), block("Block2", 3), null };
        add("Blocks").AddComponent<reset_rigid_positions>().fall_objs = blocks;

        rotate_ spinner = mover("Spinner", rotate_.status.rotate);
        spinner.x = 10;
        spinner.y = 20;
        spinner.z = 30;
        rotate_ bobber = mover("Bobber", rotate_.status.move);
        bobber.center_val = 1;
        bobber.ping_pong_val = 2;
        rotate_ lift = mover("Lift", rotate_.status.move_once);
        lift.y = 5;
        lift.speed = 1;

        // Respawn starts off, so its Image and fade_out wait until Respawn_dialogue(true) switches
        // it on.
        GameObject respawn = add("Respawn", false);
        respawn.AddComponent<Image>();
        respawn.AddComponent<fade_out>();
        add("GameManager").AddComponent<Game_Manager>().respawn_dialogue = respawn;

        // This first frame has zero length: time stays 0, and every script on an active object
        // runs Start and one Update.
        Engine.Frame(0);
    }

    /// <summary>
    /// The text is tried as a bool, then as an int, and is otherwise kept as text. "false" gives
    /// false, "3" gives 3 and "Level2" stays "Level2"; "1" is an int, not a bool.
    /// </summary>
    static object argument(string text) {
        bool flag;
        int number;
        if (bool.TryParse(text, out flag))
            return flag;
        if (int.TryParse(text, out number))
            return number;
        return text;
    }

    /// <summary>
    /// Prints one line such as "Block1: on, position (0, 2, 0), rotation (0, 0, 0), gravity off,
    /// constraints FreezeAll", with a part added only for each component the object has.
    /// </summary>
    static void show(GameObject obj) {
        string text = obj.name + ": " + (obj.activeSelf ? "on" : "off") + ", position " + obj.transform.position + ", rotation " + obj.transform.localRotation.eulerAngles;
        AudioSource audio = obj.GetComponent<AudioSource>();
        if (audio)
            text += ", audio " + (audio.isPlaying ? "playing" : "stopped") + " at volume " + audio.volume;
        Rigidbody body = obj.GetComponent<Rigidbody>();
        if (body)
            text += ", gravity " + (body.useGravity ? "on" : "off") + ", constraints " + body.constraints;
        Image image = obj.GetComponent<Image>();
        if (image)
            text += ", fill " + image.fillAmount;
        Dropdown dropdown = obj.GetComponent<Dropdown>();
        if (dropdown)
            text += ", value " + dropdown.value;
        Console.WriteLine(text);
    }

    /// <summary>
    /// One typed command: wait, key, click, quality, enter, stay, leave or show.
    /// </summary>
    public static void Run(string line) {
        // Empty entries are dropped, so a blank line does nothing and doubled spaces are harmless.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0]) {
            case "wait":
                // Seconds become whole 1/60-second frames, rounded. "wait 0.4" runs 24 frames,
                // "wait 0.0167" runs one, and anything under 1/120 second runs none.
                for (int frames = (int)Math.Round(double.Parse(words[1]) * 60); frames > 0; frames--)
                    Engine.Frame(1 / 60f);
                break;
            case "key":
                // The key is held for exactly one frame, because Frame clears Input.down at its
                // end. An unknown key name makes Enum.Parse throw.
                Input.down = Enum.Parse<KeyCode>(words[1]);
                Engine.Frame(1 / 60f);
                break;
            case "click":
                // The message goes to every script on the object, with at most one argument;
                // "click Levels Load_level Level2" sends the text "Level2". No frame runs here.
                scene[words[1]].SendMessage(words[2], words.Length > 3 ? argument(words[3]) : null);
                break;
            case "quality":
                // Only sets the dropdown value and calls quality_Setting; no frame runs.
                scene["Quality"].GetComponent<Dropdown>().value = int.Parse(words[1]);
                scene["Menu"].GetComponent<Menu_Manager>().quality_Setting();
                break;
            case "enter":
            case "stay":
            case "leave":
                // The second name is the other party, and Player when none is given. enter passes
                // that object's Collider, adding one if it has none, while stay and leave pass a
                // Collision naming it.
                GameObject other = scene[words.Length > 2 ? words[2] : "Player"];
                if (words[0] == "enter")
                    scene[words[1]].SendMessage("OnTriggerEnter", other.GetComponent<Collider>() ?? other.AddComponent<Collider>());
                else
                    scene[words[1]].SendMessage(words[0] == "stay" ? "OnCollisionStay" : "OnCollisionExit", new Collision { gameObject = other });
                break;
            case "show":
                // With names given, only those objects are shown, in the order typed; without,
                // every object in the map.
                foreach (GameObject obj in words.Length > 1 ? words.Skip(1).Select(name => scene[name]) : scene.Values)
                    show(obj);
                // A scene with no loaded level name shows as "menu".
                Console.WriteLine("quality " + QualitySettings.GetQualityLevel() + ", scene " + (Application.loadedLevelName ?? "menu"));
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Builds in the default save folder and reads commands until input ends or the game quits. A
    /// command's exception, such as a missing argument or unknown name, is printed and the loop
    /// goes on.
    /// </summary>
    public static void Main() {
        Build();
        Console.WriteLine("save folder: " + Application.persistentDataPath);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
            try {
                Run(line);
            }
            catch (Exception e) {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
