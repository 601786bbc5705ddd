using UnityEngine;

/// <summary>
/// Program and the tests set it before building the scene.
/// </summary>
public class LevelManager : MonoBehaviour {
    // The level just played: the roulette's rewards and the price of a paid spin follow it.
    public static int LevelInt;
}
