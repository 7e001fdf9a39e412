// Stand-in for UnityEngine.UI's controls (Selectable, Button, Slider, Scrollbar, InputField, Dropdown, Toggle): they keep the values the game sets and reads.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
    }

    // The range is set in the inspector, which is not in the tree, so the value is kept as given.
    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    // As in the engine, the position is kept within [0, 1].
    public class Scrollbar : Selectable
    {
        float m_Value;

        public float value
        {
            get { return m_Value; }
            set { m_Value = System.Math.Clamp(value, 0f, 1f); }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    // The options are set in the inspector, which is not in the tree, so the index is kept as given.
    public class Dropdown : Selectable
    {
        public int value { get; set; }
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
