// Plain stand-in for Unity's rendering (UnityEngine): it draws nothing, but records what the image went through.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        // The first camera tagged MainCamera
        public static Camera main => Engine.objects.Where(obj => obj.CompareTag("MainCamera")).Select(obj => obj.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
        public Material material;
    }

    // A material keeps the floats set on it; its shader is not drawn
    public class Material : Object
    {
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public void SetFloat(int nameID, float value) => floats[nameID] = value;

        public float GetFloat(int nameID) => floats.GetValueOrDefault(nameID);
    }

    public static class Shader
    {
        private static readonly List<string> properties = new List<string>();

        public static int PropertyToID(string name)
        {
            if (!properties.Contains(name))
            {
                properties.Add(name);
            }
            return properties.IndexOf(name);
        }
    }

    public class RenderTexture
    {
        // What was blitted here: written at all, and through which material (none for a plain copy)
        public bool written;
        public Material material;
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat = null)
        {
            dest.written = true;
            dest.material = mat;
        }
    }

    public static class Gizmos
    {
        internal static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }
}
