/*
 * Shows the diamond count in the top bar: Start records the one instance, and UpdateTopBar
 * rewrites its text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarControl : MonoBehaviour {
    public Text DiamondsText;
    private static TopBarControl instance;

    private void Start() {
        instance = this;
        UpdateTopBar();
    }

    /// <summary>
    /// Calling this before any Start has run finds instance null and throws.
    /// </summary>
    public static void UpdateTopBar() {
        instance.DiamondsText.text = "" + DataSaveManager.diamonds;
    }
}
