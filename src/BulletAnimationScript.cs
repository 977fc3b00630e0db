/*
 * Toggles a blur camera and, while timeScaleVal is not -1, raises Time.timeScale each frame until
 * it passes that value, then clears it.
 */
using UnityEngine;

public class BulletAnimationScript : MonoBehaviour {
	public GameObject bullet;
	public Camera blurCam;

	private float timeScaleVal = -1f;

	void Awake() {

	}

	void slowDownTime(float val) {
	}

	void slowDownTimeGradually(float val) {
	}

	void stopBlur() {
		blurCam.gameObject.SetActive(false);
	}

	void startBlur() {
		blurCam.gameObject.SetActive(true);
	}

	void Update() {
		if (timeScaleVal != -1f) {
			if (Time.timeScale <= timeScaleVal) {
				Time.timeScale += 1f * Time.deltaTime;
			} else {
				timeScaleVal = -1f;
			}
		}
	}
	
}
