// Plain stand-in for Unity's UI package (UnityEngine.UI): a slider keeps its values.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float maxValue = 1;
        public float value;
    }
}
