// Stand-in for Unity UI (UnityEngine.UI), which no registry serves: only the members the game's scripts use.
namespace UnityEngine.UI;

public class Image : Component {
    /// <summary>
    /// Zeroed here; Unity UI's Graphic starts white.
    /// </summary>
    public Color color;
}

public class Text : Component {
    public string text;
}
