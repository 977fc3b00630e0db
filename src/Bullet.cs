/*
 * Homing projectile that turns toward its target each physics step and, once started, accelerates
 * forward until a short raycast or a "DeerCollider" hit triggers the impact sequence.
 * setTargetObject supplies the target, and startMovingBullet enables movement. The impact freezes
 * the rigidbody, plays sounds, switches to the second camera, spawns a blood effect, animates the
 * headshot text, removes child meshes and destroys the object three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour {
	/// <summary>
	/// Speed along local z, raised by 0.8 each moving step, e.g. 2, 2.8, 3.6.
	/// </summary>
	private float speed = 2f;

	public Camera cam;

	public Camera cam2;

    public GameObject targetEnemy;

	private bool isDestroyMe = false;

	private AudioSource audio_fire;
	private AudioClip sound_headHit;

	private GameObject headHit;

	private Quaternion bulletPreviousRotation;

	/// <summary>
	/// Stays false until startMovingBullet, so until then the bullet only aims at its target.
	/// </summary>
	private bool canMoveBullet = false;

	private RaycastHit hit;

	void Start () {
		// Child index 1 is used as the follow camera: showCamera turns it on and the impact
		// sequence turns it off.
		cam = transform.GetChild(1).GetComponent<Camera>();

		sound_headHit = (AudioClip)Resources.Load("Sound/head hit", typeof(AudioClip));

		audio_fire = transform.gameObject.AddComponent<AudioSource>();
		audio_fire.clip = sound_headHit;
		audio_fire.playOnAwake = false;
		audio_fire.Stop();
		audio_fire.loop = false;
		audio_fire.volume = 1f;
		audio_fire.rolloffMode = AudioRolloffMode.Linear;
	}

	void startMovingBullet() {
		canMoveBullet = true;
		
		audio.Play();
	}

	void FixedUpdate() {
		if (!isDestroyMe && targetEnemy) {
			transform.LookAt(targetEnemy.transform);
		}

		if (!canMoveBullet) {
			return;
		}
		
		if (!isDestroyMe && targetEnemy) {
	        transform.LookAt(targetEnemy.transform);

	        // Velocity is replaced, not added to, so each step uses the current speed along the
	        // newly aimed forward axis.
	        transform.rigidbody.velocity = transform.TransformDirection (new Vector3(0f, 0f, speed));

	        speed += 0.8f;

			if (Physics.Raycast (transform.position, transform.TransformDirection(Vector3.forward), out hit)) {
				// The cast to int truncates, so any hit under 2 units away passes the check below,
				// e.g. 1.9 becomes 1.
				int distance = (int)hit.distance;
				if (distance <= 1 && !isDestroyMe) {
					CollisionDetected();
				}
		    }
	    }
	}

	public void showCamera() {
		transform.GetChild(2).gameObject.SetActive(true);
		transform.GetChild(1).gameObject.SetActive(true);
		// Kept so the impact sequence can restore the orientation from when the camera was shown.
		bulletPreviousRotation = transform.rotation;
	}

    public void setTargetObject(GameObject obj) {
        targetEnemy = obj;
    }

    private void slowDownTime(float val) {
		Time.timeScale = val;

		StartCoroutine(speedUpTime(0.5f));
	}
	
	private IEnumerator speedUpTime(float delay) {
		yield return new WaitForSeconds(delay);

		Time.timeScale = 1f;
		CollisionDetected();
	}

	private void CollisionDetected() {
		isDestroyMe = true;

		audio.PlayOneShot(sound_headHit);

		transform.rigidbody.isKinematic = true;

		if (targetEnemy) {
			transform.LookAt(targetEnemy.transform);
			// This overrides the LookAt just above, then the bullet steps back 4 units along its
			// own z.
			transform.rotation = bulletPreviousRotation;
		
			transform.Translate(0f, 0f, -4f);

			// Integer Random.Range excludes the upper bound, so the suffix is 1 or 2.
			AudioClip clip = (AudioClip)Resources.Load ("Sound/EnemyDeathSound" + Random.Range(1, 3), typeof(AudioClip));

			audio.PlayOneShot(clip);
	
			cam.gameObject.SetActive(false);
			cam2.transform.LookAt(targetEnemy.transform);
			cam2.gameObject.SetActive(true);
	
			GameObject impactLoad = (GameObject)Instantiate(Resources.Load("Models/BulletImpacts/Resources/effects/impactBlood"), targetEnemy.transform.position, Quaternion.identity);
			impactLoad.transform.LookAt(transform);
	
			headHit = GameObject.Find("HeadshotText");
			iTween.FadeTo(headHit, iTween.Hash("alpha", 0, "amount", 1));
			iTween.MoveTo(headHit, iTween.Hash("delay", 0.1f, "y", headHit.transform.position.y + 2f, "time", 3));
			iTween.FadeTo(headHit, iTween.Hash("delay", 0f, "alpha", 1, "amount", 0));
		}

		// Only the meshes are removed, so the cameras stay alive until EnableFiring destroys the
		// whole object.
		MeshRenderer[] componentsBullet = transform.GetComponentsInChildren<MeshRenderer>();
		
		for (int component = 0; component < componentsBullet.Length; component++) {
			Destroy(componentsBullet[component].gameObject);
		}

		StartCoroutine(EnableFiring());

		cam.transform.Translate(0f, 0f, -25f);
		if (targetEnemy) cam.transform.LookAt(targetEnemy.transform);
	}
	
	void OnCollisionEnter(Collision collision) {
		if (!isDestroyMe && collision.collider.tag == "DeerCollider") {
			CollisionDetected();
		}
	}

	IEnumerator EnableFiring() {
		yield return new WaitForSeconds(3f);
		Destroy(transform.gameObject);
	}
}
