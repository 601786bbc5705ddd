/*
 * Keeps diamonds in a static field; SaveData copies it to PlayerPrefs.
 */
using UnityEngine;

public class DataSaveManager : MonoBehaviour {
    public static int diamonds;

    public static void SaveData() {
        PlayerPrefs.SetInt("diamonds", diamonds);
    }
}
