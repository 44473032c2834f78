// Plain stand-in for Unity's UI package (UnityEngine.UI): a slider keeps its values.
namespace UnityEngine.UI
{
    public class Slider : Component
    {
        private float sliderValue;
        public float maxValue = 1;

        // As in Unity, the value stays between 0 and maxValue
        public float value
        {
            get => sliderValue;
            set => sliderValue = Mathf.Clamp(value, 0, maxValue);
        }
    }
}
