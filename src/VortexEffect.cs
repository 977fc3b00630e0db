using UnityEngine;

/// <summary>
/// Vortex Effect (Image Effect)
/// 
/// Distorts the image around a given center like a whirlpool.
/// </summary>
[AddComponentMenu("Image Effects/Vortex")]
[ExecuteInEditMode]
public class VortexEffect : ImageEffectBase
{
    //
    // Members
    //

    // Vortex Radius (X/Y)
    public Vector2 radius = new Vector2(0.4f, 0.4f);

    // Vortex Angle
    public float angle = 50.0f;
	
    // Vortex Center (X/Y, (0,0) - Left/Bottom, (1/1) - Right/Top )
    public Vector2 center = new Vector2(0.5f, 0.5f);
	
    //
    // Functions
    //

    // Called by camera to apply image effect
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {		
        // This is the same distortion call as the twirl effect. Only the default radius differs:
        // 0.4 here, 0.3 there.
        ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
    }
}
