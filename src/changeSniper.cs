/*
 * Sets the shared material's texture from the saved Gun choice, 1 to 3; an unset key counts as 1,
 * and other values leave the texture unchanged.
 */
using UnityEngine;

public class changeSniper : MonoBehaviour
{
	public Texture sniper1, sniper2, sniper3;
	public Material mat;
	
	void Awake ()
	{
		if(PlayerPrefs.GetInt("Gun", 1) == 1)
		{
			mat.mainTexture  = sniper1;
		}
		else if(PlayerPrefs.GetInt("Gun") == 2)
		{
			mat.mainTexture  = sniper2;
		}
		else if(PlayerPrefs.GetInt("Gun") == 3)
		{
			mat.mainTexture  = sniper3;
		}
	}
}
