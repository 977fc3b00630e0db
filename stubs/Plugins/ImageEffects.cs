// Stand-ins for Unity's standard image-effect scripts: ImageEffectBase makes its material from
// its shader, and ImageEffects.RenderDistortion sets the distortion on the material and blits.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material effectMaterial;

    protected Material material => effectMaterial ??= new Material(shader);
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination,
                                        float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
        Graphics.Blit(source, destination, material);
    }
}
