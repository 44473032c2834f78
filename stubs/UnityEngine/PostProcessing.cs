// Plain stand-in for Unity's Post Processing package (UnityEngine.Rendering.PostProcessing): plain components, no effects.
namespace UnityEngine.Rendering.PostProcessing
{
    public class PostProcessLayer : MonoBehaviour
    {
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public bool isGlobal;
    }
}
