/*
 * Rescales this object's GUITexture pixel inset once at start, passing x and width through
 * UtilGames.getX and y and height through UtilGames.getY.
 */
using UnityEngine;

public class MultiresolutionObject : MonoBehaviour
{
    GUITexture texture;

    void Start()
    {
        texture = transform.GetComponent<GUITexture>();
        texture.pixelInset = new Rect(UtilGames.getX(texture.pixelInset.x), UtilGames.getY(texture.pixelInset.y), UtilGames.getX(texture.pixelInset.width), UtilGames.getY(texture.pixelInset.height));
    }
}
