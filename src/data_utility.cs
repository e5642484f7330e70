using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the sound and music flags, the quality level and the unlocked levels in one plain-text
/// save file in Application.persistentDataPath.
/// </summary>
public class data_utility : MonoBehaviour {
    public static data_utility instance;

    public int sound = 1;
    public int music = 1;
    public int quality_value;
    public int level1 = 1, level2, level3, level4, level5, level6, level7;

    string save_path {
        get { return Path.Combine(Application.persistentDataPath, "save_data.txt"); }
    }

    // Loaded in Awake, since other scripts read it in their Start.
    void Awake() {
        instance = this;
        quality_value = QualitySettings.GetQualityLevel();
        load_file();
    }

    public void save_data() {
        File.WriteAllText(save_path, string.Join(" ", sound, music, quality_value, level1, level2, level3, level4, level5, level6, level7));
    }

    public void load_file() {
        if (!File.Exists(save_path))
            return;

        int[] values = Array.ConvertAll(File.ReadAllText(save_path).Split(' '), int.Parse);
        sound = values[0];
        music = values[1];
        quality_value = values[2];
        level1 = values[3];
        level2 = values[4];
        level3 = values[5];
        level4 = values[6];
        level5 = values[7];
        level6 = values[8];
        level7 = values[9];
    }
}
