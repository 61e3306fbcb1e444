// Stand-in for the Unity engine's UI components (namespace UnityEngine.UI): what each element holds,
// without drawing it.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }

    public class InputField : Behaviour
    {
    }

    public class Button : Behaviour
    {
    }
}
