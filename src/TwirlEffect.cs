using UnityEngine;

/// <summary>
/// Twirl Effect (Image Effect)
/// 
/// Distorts the image around a given center.
/// </summary>
[AddComponentMenu("Image Effects/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase
{
    //
    // Members
    //

    // Twirl Radius (X/Y)
    public Vector2 radius = new Vector2(0.3f, 0.3f);

    // Twirl Angle
    public float angle = 50.0f;
	
    // Twirl Center (X/Y, (0,0) - Left/Bottom, (1/1) - Right/Top )
    public Vector2 center = new Vector2(0.5f, 0.5f);
	
    //
    // Functions
    //

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {		
        // Center is in normalized screen coordinates, so the default (0.5, 0.5) twists the image
        // around its middle.
        ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
    }
}
