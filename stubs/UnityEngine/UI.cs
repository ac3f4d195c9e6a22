// Stand-in for the game engine's UI module (UnityEngine.UI): state only, nothing drawn.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }

    public class Slider : Behaviour
    {
        float current;
        public float minValue = 0f;
        public float maxValue = 1f;
        public float value { get { return current; } set { current = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
