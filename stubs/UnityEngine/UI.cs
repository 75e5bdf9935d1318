// Stand-in for the game engine's UI (UnityEngine.UI), written from the scripts' calls. Nothing is
// drawn. Not the engine; see README.md.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
