// Stand-in for Unity's UI (UnityEngine.UI): the text, image fill and button the scripts use.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
    }

    public class Button : Behaviour { }
}
