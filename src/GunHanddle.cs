using UnityEngine;

/// <summary>
/// The player's trigger finger: the gun in hand fires a ray from the FPS camera (child 0/0)
/// through the screen centre, and what it hits takes the gun's damage; a head shot kills and
/// launches the bullet cam.
/// The gun in hand's zoom steps narrow that camera's view.
/// </summary>
public class GunHanddle : MonoBehaviour
{
	public Gun CurrentGun;
	public float range = 20000f;
	public GameObject bullet;
	public float[] zoomFieldOfView = { 40f, 30f, 20f, 10f };

	private Camera fpsCamera;
	private float fieldOfView;

	void Start()
	{
		fpsCamera = transform.GetChild(0).GetChild(0).GetComponent<Camera>();
		fieldOfView = fpsCamera.fieldOfView;
		Transform guns = transform.GetChild(0).GetChild(2);
		int selected = PlayerPrefs.GetInt(myPlayerPrefs.gun, 1) - 1;
		for (int i = 0; i < guns.childCount; i++)
		{
			guns.GetChild(i).GetComponent<Gun>().Active = (i == selected);
			guns.GetChild(i).gameObject.SetActive(i == selected);
		}
		CurrentGun = guns.GetChild(selected).GetComponent<Gun>();
		CurrentGun.startHelperCode();
	}

	void Update()
	{
		// Also restores the view when GameManager clears the zoom.
		fpsCamera.fieldOfView = CurrentGun.Zooming ? zoomFieldOfView[CurrentGun.IndexZoom] : fieldOfView;
	}

	/// <summary>The HUD's zoom button.</summary>
	public void Zoom()
	{
		CurrentGun.zoom();
	}

	public void Shoot()
	{
		if (CurrentGun == null || !CurrentGun.fire())
		{
			return;
		}
		Vector3 position = fpsCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2, 0));
		RaycastHit hit;
		if (Physics.Raycast(position, fpsCamera.transform.forward, out hit, range))
		{
			Transform t = hit.collider.transform;
			while (t != null && t.GetComponent<DamageManager>() == null)
			{
				t = t.parent;
			}
			if (t != null)
			{
				DamageManager target = t.GetComponent<DamageManager>();
				bool headShot = hit.collider.tag == "Head";
				target.ApplyDamage(headShot ? target.hp : CurrentGun.damage);
				if (headShot)
				{
					launchBulletCam(hit.collider);
				}
			}
		}
	}

	/// <summary>
	/// The bullet cam, while GameManager's slow-motion camera lasts (once a level): a copy of the
	/// bullet flies from the FPS camera to the head, the HUD, the guns and the player's cameras off
	/// until GameManager turns them back on.
	/// </summary>
	void launchBulletCam(Collider head)
	{
		GameManager manager = FindObjectOfType<GameManager>();
		if (!manager.slowMotionCamera)
		{
			return;
		}
		// The dead no longer stop bullets, but this one must reach his head.
		head.enabled = true;
		GameObject shot = (GameObject)Instantiate(bullet, fpsCamera.transform.position, fpsCamera.transform.rotation);
		shot.SetActive(true);
		Bullet script = shot.GetComponent<Bullet>();
		script.setTargetObject(head.gameObject);
		script.cam2 = manager.slowMotionCamera.GetComponent<Camera>();
		script.showCamera();
		shot.SendMessage("startMovingBullet");
		manager.hideControls();
		manager.hideMeshOfGuns();
		manager.fpsCamera.enabled = false;
		manager.gunView.enabled = false;
		manager.playGoodShot();
		manager.enableFirstPerson();
	}
}
