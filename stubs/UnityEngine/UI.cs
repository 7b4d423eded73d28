// Stand-in for the game engine: the UI components the scripts read and write (no drawing).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    /// <summary>A click is the host's: it calls the scripts' onClick() when interactable.</summary>
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}
