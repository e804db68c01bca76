// Stand-in for Unity's UI components (UnityEngine.UI): Image, Text and Button hold their values.
// Not Unity: nothing is drawn, no click is raised; the example calls what a button would.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f);
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
