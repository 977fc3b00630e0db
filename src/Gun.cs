using UnityEngine;

/// <summary>
/// One of the player's three guns, under the player's child 0/2. It holds its rounds, reloads
/// them in its reload time (the shorter one once quick reload is bought) and keeps the crosshair
/// and zoom state that GameManager, MoveAround and changeCrossHair read.
/// </summary>
public class Gun : MonoBehaviour
{
	public bool Active;
	public bool isFire = true;
	public bool Zooming;
	public int IndexZoom;
	public int crossHairIndex;
	public bool enableCrossHairImg;

	public int damage = 100;
	public int clipSize = 1;
	public int rounds = 1;
	public float reloadTime = 4f;
	public float quickReloadTime = 2.5f;
	public bool isReloading;

	/// <summary>Readies the gun in hand: a full clip, its reload time, free to fire.</summary>
	public void startHelperCode()
	{
		rounds = clipSize;
		isReloading = false;
		isFire = true;
	}

	public float currentReloadTime()
	{
		return PlayerPrefs.GetInt(myPlayerPrefs.isQuickReload, 0) == 1 ? quickReloadTime : reloadTime;
	}

	/// <summary>Spends a round if the gun may fire; the last round starts a reload.</summary>
	public bool fire()
	{
		if (!enabled || !Active || !isFire || isReloading || rounds <= 0)
		{
			return false;
		}
		rounds--;
		if (audio != null && PlayerPrefs.GetInt(myPlayerPrefs.isAudio, 0) == 0)
		{
			audio.Play();
		}
		if (rounds == 0)
		{
			reloadGun();
		}
		return true;
	}

	public void reloadGun()
	{
		if (isReloading || rounds == clipSize)
		{
			return;
		}
		isReloading = true;
		Invoke("reloaded", currentReloadTime());
	}

	void reloaded()
	{
		rounds = clipSize;
		isReloading = false;
	}

	/// <summary>The zoom button: zooms in one step, from step 0 to 3; the press after step 3 zooms out.</summary>
	public void zoom()
	{
		if (!Zooming)
		{
			Zooming = true;
			IndexZoom = 0;
		}
		else if (IndexZoom < 3)
		{
			IndexZoom++;
		}
		else
		{
			Zooming = false;
			IndexZoom = 0;
		}
	}

	/// <summary>A gun with a magazine gets a reload button; a single-shot gun reloads by itself.</summary>
	public bool showReloadButton()
	{
		return clipSize > 1;
	}
}
