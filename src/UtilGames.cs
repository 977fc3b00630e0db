/*
 * Static helpers that scale values laid out for an 800x480 or 960x640 reference screen to the
 * current Screen size, plus a network check.
 */
using UnityEngine;



public class UtilGames
{

	public static float getX (float valX)
	{
	
		// Multiplying and dividing by 100 cancels out: getX(400) on a 1920-wide screen gives
		// 400/800 = 0.5, then 0.5 × 1920 = 960.
		float val = (valX / 800f);
		val *= 100f;
		val = (val / 100f) * Screen.width;
		return val;
	
	}
	public static float getY (float valY)
	{
		// Same steps against 480 and Screen.height: 240 on a 1080-high screen gives 540.
		float val = (valY / 480f);
		val *= 100f;  
		val = (val / 100f) * Screen.height;
		return val;
	}
	
	/// <summary>
	/// Instance method, so it needs a UtilGames object; true only on the frame Escape goes down.
	/// </summary>
	public bool isBackKeyPressed ()
	{
	
		return Input.GetKeyDown (KeyCode.Escape);
	
	}

	/// <summary>
	/// Computes exactly what getX computes; percY likewise matches getY.
	/// </summary>
	public static float percX (float valX)
	{
		

		float val = (valX / 800f);
		val *= 100f;
		val = (val / 100f) * Screen.width;
		return val;
	}
	public static float percY (float valY)
	{
		float val = (valY / 480f);
		val *= 100f;  
		val = (val / 100f) * Screen.height;
		return val;
	}
	
	
	
	
	public static Vector3 getVector3 (Vector3 vect)
	{
		
		
		
		
		// Only x changes: x = 10 on 1920x1080 gives 10 × 480 / 800 = 6, then 6 × 1920 / 1080 ≈
		// 10.67.
		vect.x = ((vect.x * 480) / 800) * Screen.width / Screen.height;
		
		
		
		return vect;
	}
	
	
	public static void makeMultiresObject (Transform obj)
	{
		float _sclX = obj.localScale.x;
		
		// On a 960x640 screen the factors cancel: scale 1.5 gives 1.5 × 640 / 960 = 1, then 1 ×
		// 960 / 640 = 1.5.
		float _newSclX = (((_sclX * 640f) / 960f) * Screen.width) / Screen.height;
		
		obj.localScale = new Vector3 (_newSclX, obj.localScale.y, obj.localScale.z);
		
		float _newpos = (((obj.localPosition.x * 640f) / 960f) * Screen.width) / Screen.height;
		obj.localPosition = new Vector3 (_newpos, obj.localPosition.y, obj.localPosition.z);
		
	}
	
	public static float getMultiObjectX (Transform obj)
	{
		float _sclX = obj.localScale.x;
		return (((_sclX * 640f) / 960f) * Screen.width) / Screen.height;
		
	}	
	public static float getMultiObjectY (Transform obj)
	{
		float _sclY = obj.localScale.y;
		// Uses the inverse ratio, 960/640, unlike the x helpers.
		return (((_sclY * 960f) / 640f) * Screen.width) / Screen.height;

	}
	
	
	public static float getMultiObjPosX (float x)
	{
		return (((x * 640f) / 960f) * Screen.width) / Screen.height;
		
		
	}
	
	
	
	public static bool isInternetConnected ()
	{
		// True only for LAN or carrier data reachability; NotReachable gives false.
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
				|| Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;


	}
	 
	
}
