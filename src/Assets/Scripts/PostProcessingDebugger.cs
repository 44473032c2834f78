/*
 * Checks the post-processing setup once at startup and logs what it finds: whether the camera has
 * a PostProcessLayer, whether a PostProcessVolume is assigned, and whether that volume is global.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class PostProcessingDebugger : MonoBehaviour
{
    public Camera mainCamera;
    public PostProcessVolume postProcessVolume;

    void Start()
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        if (mainCamera.GetComponent<PostProcessLayer>() == null)
        {
            Debug.LogError("PostProcessLayer is missing on the Main Camera!");
        }
        else
        {
            Debug.Log("PostProcessLayer is present on the Main Camera.");
        }

        if (postProcessVolume == null)
        {
            Debug.LogError("PostProcessVolume is not assigned or missing in the scene!");
        }
        else
        {
            // A volume that is not global only affects cameras inside its collider bounds, so this
            // case gets a warning rather than an error.
            if (postProcessVolume.isGlobal)
            {
                Debug.Log("PostProcessVolume is correctly assigned and global.");
            }
            else
            {
                Debug.LogWarning("PostProcessVolume is not set to Global. Make sure it covers the area you want.");
            }
        }
    }
}
