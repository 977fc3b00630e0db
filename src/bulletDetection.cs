/*
 * Tracks player health on a 0 to 1 scale shown by healthImageFill. Each actionOnBulletHit plays a
 * random hit sound, vibrates, spawns blood and subtracts damage. Once health falls to 0.05 or
 * below, it switches to a death view and calls gameFail four seconds later. The done flag blocks
 * hits after death until setHealth revives the player at half health.
 */
using UnityEngine;

using UnityEngine.UI;

public class bulletDetection : MonoBehaviour {

    public GameObject bloodFX;
	public GameObject bloodFlowFX;
    public GameObject playerFPSMain, playerDeath, playerDeathCamera;
	public GameObject pivot;
	public Image healthImageFill;
    public GameObject[]  guns;
	public AudioClip[] Sounds;

	public GameManager gameManagerHandler;

    private float health;
    private bool done;

	void Awake()
	{
		health = 1;
	}
    public void actionOnBulletHit()
    {
        if (!done)
        {

            // Integer Random.Range excludes the upper bound, giving 0 to 2, so Sounds needs at
            // least three clips.
            int rand = Random.Range(0, 3);
			audio.clip = Sounds[rand];
			if(gameManagerHandler.isAudio)
			{
				audio.Play();
			}
            Handheld.Vibrate();

            // Double health halves damage: from 1, five 0.2 hits or ten 0.1 hits reach zero, and
            // the 0.05 threshold absorbs float rounding.
            if (PlayerPrefs.GetInt(myPlayerPrefs.isDoubleHealth, 0) == 1)
                health -= 0.1f;
            else
                health -= 0.2f;
			healthImageFill.fillAmount = health;
			
			Instantiate(bloodFX, pivot.transform.position, pivot.transform.rotation);
			
            if (health <= 0.05f)
            {
                // gunSelected is one-based, so gun 1 maps to guns[0].
                guns[gameManagerHandler.gunSelected-1].SetActive(true);
                GameObject dead = Instantiate(playerDeath, playerDeath.transform.position, playerDeath.transform.rotation)as GameObject;
                dead.SetActive(true);
                playerFPSMain.SetActive(false);
                playerDeathCamera.SetActive(true);
                done = true;
				
				// The death copy is destroyed at 5 seconds, one second after gameFail1 runs.
				Destroy(dead,5f);

                gameManagerHandler.hideControls();

                Invoke("gameFail1", 4f);
            }
        }
    }

    void gameFail1()
    {
        myGameConstants.whyFail = "YouDied";
        gameManagerHandler.gameFail();
        
    }
    public void setHealth()
    {
        health = 0.5f;
        healthImageFill.fillAmount = health;
        playerFPSMain.SetActive(true);
        playerDeathCamera.SetActive(false);
        done = false;
    }
}
