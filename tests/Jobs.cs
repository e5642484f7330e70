/*
 * Each test builds a fresh menu scene in its own temporary save folder and drives it with the
 * host's typed commands. It then checks which objects are on, their components' values and the
 * printed console text. The constructor points the console at a StringWriter, so Heard and Play
 * return only what one action printed. Time moves only through wait and key commands, in
 * 1/60-second frames, so expected delays are ranges of whole frames. Tests run one at a time
 * because the engine, the scene map, the console and the game's static flags are shared by the
 * whole process.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the scope, each on a fresh scene with its own save folder, driven through the
/// host's commands as a player would.
/// </summary>
public class Jobs {
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// xUnit builds a new Jobs for each test, so every test gets its own temporary folder and
    /// starts with no save_data.txt or prefs.txt.
    /// </summary>
    readonly string data = Directory.CreateTempSubdirectory().FullName;

    public Jobs() {
        Console.SetOut(output);
        // These static flags outlive earlier tests and, as the first test shows, decide what Build
        // opens, so they are cleared before it.
        Game_Manager.isLevelShow = Game_Manager.isLoadingADShow = false;
        Program.Build(data);
    }

    string Heard(Action act) {
        // Only text printed after this point is returned: with 300 characters already written, the
        // result starts at index 300.
        int start = output.ToString().Length;
        act();
        return output.ToString().Substring(start);
    }

    string Play(params string[] lines) {
        // Lines run in order through Run without Main's catch, so a host error such as an unknown
        // name fails the test.
        return Heard(() => Array.ForEach(lines, Program.Run));
    }

    static bool On(string name) {
        return Program.scene[name].activeSelf;
    }

    static T Part<T>(string name) {
        return Program.scene[name].GetComponent<T>();
    }

    [Fact]
    public void Open_menu_shows_the_main_menu_or_the_level_list() {
        Assert.True(On("MainMenu") && On("SoundOn") && On("MusicOn"));
        Assert.False(On("Levels") || On("QuitPanel") || On("Settings") || On("SoundOff") || On("MusicOff"));
        // 5 is the level Engine.Reset sets, with no save file yet to change it.
        Assert.Equal(5, Part<Dropdown>("Quality").value);
        Assert.Contains("ad: small banner", output.ToString());

        // The same folder is built again, now with isLevelShow set, and must open straight on the
        // level list.
        Game_Manager.isLevelShow = true;
        Program.Build(data);
        Assert.True(On("Levels"));
        Assert.False(On("MainMenu"));
    }

    [Fact]
    public void Play_hides_the_menu_then_shows_the_levels_once_input_is_taken() {
        // The first play, sent before any time passes, must leave no trace by the end. The second
        // runs the menu clip backwards (speed -1), and the switch must land 24 to 36 frames later,
        // around the half second every clip lasts in this engine.
        Play("click Menu play", "wait 1", "click Menu play", "wait 0.4");
        Assert.Equal(-1, Part<Animation>("MainMenu")["menu"].speed);
        Assert.True(On("MainMenu"));
        Assert.False(On("Levels"));
        Play("wait 0.2");
        Assert.False(On("MainMenu"));
        Assert.True(On("Levels"));
    }

    [Fact]
    public void Back_closes_the_levels() {
        Play("wait 1", "click Menu play", "wait 2", "click Menu backToMenu", "wait 1");
        Assert.False(On("Levels"));
        Assert.True(On("MainMenu"));
    }

    [Fact]
    public void Escape_closes_levels_or_settings_else_toggles_the_quit_panel() {
        Play("wait 1", "click Menu play", "wait 2", "key Escape", "wait 1");
        Assert.False(On("Levels"));
        Assert.True(On("MainMenu"));

        Program.scene["Settings"].SetActive(true);
        Play("wait 1", "key Escape");
        Assert.False(On("Settings"));

        // Escape from the main menu must open the quit panel within 0.6 seconds with the large
        // native ad. The full-screen ad must follow only in the next 0.7 seconds.
        string said = Play("wait 2", "key Escape", "wait 0.6");
        Assert.True(On("QuitPanel"));
        Assert.Contains("ad: large native", said);
        Assert.DoesNotContain("ad: full screen", said);
        Assert.Contains("ad: full screen", Play("wait 0.7"));

        Play("wait 1", "key Escape", "wait 0.6");
        Assert.False(On("QuitPanel"));
        Assert.True(On("MainMenu"));

        // While the loading panel shows, Escape must not open the quit panel.
        Program.scene["Loading"].SetActive(true);
        Play("wait 2", "key Escape", "wait 1");
        Assert.False(On("QuitPanel"));
    }

    [Fact]
    public void Quit_panel_no_closes_it_and_yes_quits() {
        Play("wait 1", "key Escape", "wait 2", "click Menu noButton", "wait 1");
        Assert.False(On("QuitPanel"));
        Assert.True(On("MainMenu"));
        Play("click Menu yesButton");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void Links_open_the_store_page_the_empty_link_and_the_share_sheet() {
        string said = Play("wait 1", "click Menu more", "click Menu fbShare", "click Menu share");
        Assert.Contains("open link: https://play.google.com/store/apps/developer?id=Sample+Publisher", said);
        // The link is expected to be empty, so the printed line ends right after "open link: ".
        Assert.Contains("open link: " + Environment.NewLine, said);
        Assert.Contains("share: Impossible Tracks Stunt Racing https://play.google.com/store/apps/details?id=com.impossible.tracks.stunt.racing", said);
    }

    [Fact]
    public void Setting_shows_the_settings_bar() {
        Play("wait 1", "click Menu setting");
        Assert.True(On("SettingBar"));
    }

    [Fact]
    public void Sound_off_is_saved_and_silences_effects_car_and_clicks() {
        // No click sound may be printed while turning sound off, and one must be printed when
        // turning it back on.
        string said = Play("click Menu sound false");
        Assert.True(On("SoundOff"));
        Assert.False(On("SoundOn") || Part<AudioSource>("Ambience").isPlaying || Part<AudioSource>("Car").isPlaying);
        Assert.DoesNotContain("sound: click", said);

        said = Play("click Menu sound true");
        Assert.True(On("SoundOn") && Part<AudioSource>("Ambience").isPlaying && Part<AudioSource>("Car").isPlaying);
        Assert.Contains("sound: click", said);
    }

    [Fact]
    public void Music_off_and_on_pauses_and_plays_the_music() {
        Play("click Menu music false");
        Assert.False(Part<AudioSource>("Music").isPlaying || On("MusicOn"));
        Assert.True(On("MusicOff"));
        Play("click Menu music true");
        Assert.True(Part<AudioSource>("Music").isPlaying && On("MusicOn"));
    }

    [Fact]
    public void Settings_changed_in_one_scene_are_back_in_the_next() {
        Play("quality 2", "click Menu sound false", "click Menu music false");
        Assert.Equal(2, QualitySettings.GetQualityLevel());

        // Rebuilding on the same folder stands for the next scene: quality, sound and music must
        // come back from the saved files.
        Program.Build(data);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, Part<Dropdown>("Quality").value);
        Assert.True(On("SoundOff") && On("MusicOff"));
        Assert.False(Part<AudioSource>("Music").isPlaying || Part<AudioSource>("Ambience").isPlaying);
    }

    [Fact]
    public void Opened_levels_drop_the_locks_of_unlocked_levels() {
        // Level 2 is unlocked in memory only, before the level list first opens.
        data_utility.instance.level2 = 1;
        Play("wait 1", "click Menu play", "wait 1");
        Assert.False(On("Lock1") || On("Lock2"));
        Assert.True(On("Lock3"));

        Game_Manager.isLoadingADShow = true;
        Game_Manager.next_level = "Level3";
        Program.Build(data);
        Program.scene["Level3"].SetActive(false);
        // An "error" line is how the engine reports an exception in a script, so any such line
        // fails this check.
        Assert.DoesNotContain("error", Play("wait 1", "click Menu play", "wait 1"));
        Assert.True(On("Level3"));
    }

    [Fact]
    public void Load_level_loads_the_store_only_for_an_unlocked_level() {
        // Level2 is still locked, so nothing may load even after 5 seconds.
        Play("click Levels Load_level Level2", "wait 5");
        Assert.False(On("Loading"));
        Assert.Null(Application.loadedLevelName);

        // Level1 must show Loading and set the selected level at once, but switch to the Store
        // scene only 3.9 to 4.1 seconds later.
        Play("click Levels Load_level Level1", "wait 3.9");
        Assert.True(On("Loading"));
        Assert.Equal("Level1", Store_Manager.selected_level);
        Assert.Null(Application.loadedLevelName);
        Play("wait 0.2");
        Assert.Equal("Store", Application.loadedLevelName);
    }

    [Fact]
    public void Load_level_skips_levels_8_to_12_shows_level_7_text_and_one_interstitial() {
        data_utility.instance.level7 = 1;
        // Level8 is in the skipped range 8 to 12, so it shows nothing even with level7 unlocked.
        Play("click Levels Load_level Level8", "wait 5");
        Assert.False(On("Loading"));

        Game_Manager.isLoadingADShow = true;
        string said = Play("click Levels Load_level Level7", "wait 0.9");
        Assert.True(On("MoreLevels"));
        said += Play("wait 0.2", "click Levels Load_level Level7", "wait 1");
        Assert.False(On("MoreLevels"));
        // Across both Level7 clicks, exactly one interstitial line may appear.
        Assert.Single(Regex.Matches(said, "ad: interstitial"));
    }

    [Fact]
    public void AudioSetting_toggles_and_saves_the_flags() {
        Play("click Menu sound false");
        // Engine.Reset drops the cached prefs, so soundEffects must come back from prefs.txt. Each
        // toggle returns the new flag and saves, leaving both keys in the file in the order they
        // were first set.
        Program.Build(data);
        Assert.Equal(0, AudioSetting.soundEffects);
        Assert.Equal(1, AudioSetting.ToggleSaveSoundEffectsSettings());
        Assert.Equal(0, AudioSetting.ToggleSaveBackgroundSoundSettings());
        Assert.Equal("SFX=1" + Environment.NewLine + "BackgroundSound=0" + Environment.NewLine, File.ReadAllText(Path.Combine(data, "prefs.txt")));
    }

    [Fact]
    public void PlaySound_sounds_only_while_sound_is_on() {
        PlaySound sound = PlaySound.instance;
        AudioSource ambience = Part<AudioSource>("Ambience");
        ambience.clip = sound.buttonWhooshSound;
        Action all = () => {
            sound.PlayButtonSound();
            sound.PlayOneSound();
            sound.PlayTwoSound();
            sound.PlayThreeSound();
            sound.PlayWhooshSound();
            sound.PlayWrongWaySound();
            sound.PlayStatAnimationSound();
            sound.PlayNosPicUpSound();
            PlaySound.PlayEffect(ambience, sound.buttonOneSound);
            PlaySound.PlayOneShot(ambience);
            sound.PlayClipAtPoint(sound.buttonTwoSound, new Vector3());
            sound.play_boost_sound();
        };
        sound.off_boost_sound();
        // Of the twelve calls, eleven must print a "sound: " line while sound is on.
        Assert.Equal(11, Regex.Matches(Heard(all), "sound: ").Count);
        Assert.Equal(1, Part<AudioSource>("Sound").volume);
        sound.PauseBgMusic();
        Assert.False(Part<AudioSource>("Music").isPlaying);

        sound.off_boost_sound();
        // With the sound flag at 0, the same twelve calls must print nothing and the Sound
        // source's volume must be 0.
        data_utility.instance.sound = 0;
        Assert.Equal("", Heard(all));
        Assert.Equal(0, Part<AudioSource>("Sound").volume);

        data_utility.instance.music = 0;
        // The null entries in both arrays must not stop the checks from leaving music and ambience
        // stopped.
        sound.awakeAudioSources = new[] { Part<AudioSource>("Music"), null };
        sound.awakeSoundSources = new[] { ambience, null };
        sound.BgMusicCheck();
        sound.soundCheck();
        sound.PauseBgMusic();
        Assert.False(Part<AudioSource>("Music").isPlaying || ambience.isPlaying);
    }

    [Fact]
    public void Checkpoint_switches_on_the_next_track_for_the_player_only() {
        // Block1 keeps the default "Untagged" tag, so its entry must leave the next track off; the
        // default other, Player, switches it on.
        Play("enter Checkpoint Block1");
        Assert.False(On("Track2"));
        Play("enter Checkpoint");
        Assert.True(On("Track2"));
    }

    [Fact]
    public void Respawn_dialogue_empties_its_image_then_closes() {
        // 5.55 seconds is 333 frames, after which the image is empty but still shown. One more
        // frame (0.0167 rounds to 1) must close it.
        Play("click GameManager Respawn_dialogue true", "wait 5.55");
        Assert.True(On("Respawn"));
        Assert.InRange(Part<Image>("Respawn").fillAmount, -0.01f, 0.01f);
        Play("wait 0.0167");
        Assert.False(On("Respawn"));
    }

    [Fact]
    public void Blocks_fall_when_stood_on_and_reset_to_their_place() {
        Rigidbody body = Part<Rigidbody>("Block1");
        // The Player standing on the block must hand it to gravity with no constraints.
        Play("stay Block1");
        Assert.True(body.useGravity);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);

        body.transform.position = new Vector3(4, -9, 1);
        body.transform.Rotate(0, 90, 0);
        Play("click Blocks reset_position");
        Assert.Equal(new Vector3(0, 2, 0), body.transform.position);
        Assert.Equal(new Vector3(), body.transform.localRotation.eulerAngles);
        Assert.False(body.useGravity);
        Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
    }

    [Fact]
    public void Movers_spin_bob_and_move_once() {
        // For the first 30 frames the lift must stay put. After move_once_ is set and 30 more
        // frames pass, the spinner must show about one second of its 10 and 30 degree settings on
        // x and z.
        Play("wait 0.5");
        Assert.Equal(0, Program.scene["Lift"].transform.position.y);
        Program.scene["Lift"].GetComponent<rotate_>().move_once_ = true;
        Play("wait 0.5");
        Vector3 turned = Program.scene["Spinner"].transform.localRotation.eulerAngles;
        Assert.InRange(turned.x, 9.9f, 10.1f);
        Assert.InRange(turned.z, 29.9f, 30.1f);
        Assert.InRange(Program.scene["Bobber"].transform.position.y, 2.1f, 2.3f);
        Assert.InRange(Program.scene["Lift"].transform.position.y, 1.9f, 2.1f);
    }
}
