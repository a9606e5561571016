// Unity 엔진을 대신하는 스텁 (UnityEngine.UI): 스크립트가 쓰는 UI 멤버만
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>
    /// Unlike Unity's Button, this stub has no onClick.
    /// </summary>
    public class Button : Behaviour
    {
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }
}
