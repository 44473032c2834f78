// Plain stand-in for Unity's input manager (UnityEngine.Input): keys are held by whoever runs the frames,
// and the axes and buttons come from the project's ProjectSettings/InputManager.asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Space, A, D, E, Q, S, W, Mouse0, Mouse1
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        private static Dictionary<string, (KeyCode negative, KeyCode positive)> axes;

        // The keys held this frame; the last frame's become the frame before's
        internal static void Hold(params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static bool GetButton(string buttonName) => GetKey(Axis(buttonName).negative) || GetKey(Axis(buttonName).positive);

        public static float GetAxisRaw(string axisName) => (GetKey(Axis(axisName).positive) ? 1 : 0) - (GetKey(Axis(axisName).negative) ? 1 : 0);

        private static (KeyCode negative, KeyCode positive) Axis(string name)
        {
            axes ??= ReadAxes(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "InputManager.asset"));
            if (!axes.TryGetValue(name, out var axis))
            {
                throw new ArgumentException("Input Axis " + name + " is not setup.");
            }
            return axis;
        }

        // Reads m_Name, negativeButton and positiveButton of each axis
        private static Dictionary<string, (KeyCode negative, KeyCode positive)> ReadAxes(string path)
        {
            var read = new Dictionary<string, (KeyCode negative, KeyCode positive)>();
            string name = null;
            foreach (string line in File.ReadLines(path))
            {
                string[] field = line.Trim().TrimStart('-', ' ').Split(':', 2);
                string value = field.Length > 1 ? field[1].Trim() : "";
                if (field[0] == "m_Name")
                {
                    name = value;
                    // A second axis with the same name replaces the first here, and alt buttons
                    // are not read, while Unity combines same-named axes and honours alt buttons.
                    read[name] = (KeyCode.None, KeyCode.None);
                }
                else if (field[0] == "negativeButton")
                {
                    read[name] = (Key(value), read[name].positive);
                }
                else if (field[0] == "positiveButton")
                {
                    read[name] = (read[name].negative, Key(value));
                }
            }
            return read;
        }

        /// <summary>
        /// Button names are parsed as KeyCode member names, so Unity's own spellings such as "left"
        /// or "mouse 0" throw here.
        /// </summary>
        private static KeyCode Key(string name) => name == "" ? KeyCode.None : Enum.Parse<KeyCode>(name, true);
    }
}
