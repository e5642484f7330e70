/*
 * Holds one static string, the selected level.
 */
using UnityEngine;

public class Store_Manager : MonoBehaviour {
    public static string selected_level;
}
