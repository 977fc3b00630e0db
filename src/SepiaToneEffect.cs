using UnityEngine;

/// <summary>
/// Sepia Tone (Image Effect)
///
/// This effect applies a sepia tone color matrix to the image.
/// </summary>
[AddComponentMenu("Image Effects/Sepia Tone")]
[ExecuteInEditMode]
public class SepiaToneEffect : ImageEffectBase
{
    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {	
        // Copies source to destination in a single pass through the base-class material.
        Graphics.Blit (source, destination, material);				
    }
}
