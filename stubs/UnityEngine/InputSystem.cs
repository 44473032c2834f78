// Plain stand-in for Unity's Input System package (UnityEngine.InputSystem): the keyboard reads the same held keys as Input.
namespace UnityEngine.InputSystem
{
    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();
        public KeyControl eKey { get; } = new KeyControl(KeyCode.E);
    }

    public class KeyControl
    {
        private readonly KeyCode key;

        internal KeyControl(KeyCode key)
        {
            this.key = key;
        }

        public bool wasPressedThisFrame => Input.GetKeyDown(key);
    }
}
