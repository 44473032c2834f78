/*
 * Passes each rendered frame through grayscaleMaterial's shader to the destination, or copies it
 * unchanged when no material is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GrayscaleEffect : MonoBehaviour
{
    public Material grayscaleMaterial;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (grayscaleMaterial != null)
        {
            Graphics.Blit(src, dest, grayscaleMaterial);
        }
        else
        {
            Graphics.Blit(src, dest); // Default if no material
        }
    }
}
