/*
 * Watches enemy1's DamageManager hp every frame and reacts when it drops to zero or below. If this
 * object is tagged Enemy and still alive, it shoots the hostage and the level fails. Any other
 * object is sent scared on each frame that enemy1 stays dead. On Start, an enemy outside level 12
 * alerts the surroundings and draws its weapon, then switches to firing half a second later.
 */
using UnityEngine;

public class isEnemyDied : MonoBehaviour {

	public GameManager gameManagerHandler;
	public surroundingEnvScript surroundingEnvScriptHandler;

	public bool isEnemy;

	public GameObject hostageCamera;
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject hostage;
	/// <summary>
	/// Cleared when enemy1 is dead and set again in the same Update before scared is sent, so it
	/// does not carry over between frames.
	/// </summary>
	private bool isHostage;

	// Use this for initialization
	void Start () {
		isHostage = true;
		if (isEnemy && gameManagerHandler.level != 12) {
			surroundingEnvScriptHandler.alertTheEnvironment();
			enemy1.GetComponent<Animator>().SetBool("Draw", true);
			// Invoke counts scaled game time, so the draw animation plays for 0.5 game seconds
			// before Fire swaps it for firing.
			Invoke("Fire", 0.5f);
		}
	}

	void Fire(){
		enemy1.GetComponent<Animator>().SetBool("Draw", false);
		enemy1.GetComponent<Animator>().SetBool("Fire", true);
	}
	
	// Update is called once per frame
	void Update () {
		if (enemy1 != null && enemy1.GetComponent<DamageManager>().hp <= 0)
		{
			if (this.gameObject.tag.Equals("Enemy")) 
			{
				// If enemy1 dies while this enemy still lives, it shoots the hostage and the level
				// fails, once: the script then stops updating and the invoked gameFail still runs.
				if (this.gameObject.GetComponent<DamageManager>().hp > 0) {
					// Disables two colliders deep in the hostage hierarchy, found by fixed child
					// indices that must match the model's layout.
					hostage.transform.GetChild(5).GetChild(2).GetChild(0).GetComponent<CapsuleCollider>().enabled = false;
					hostage.transform.GetChild(5).GetChild(2).GetChild(0).GetChild(0).GetChild(1).GetChild(0).GetComponent<SphereCollider>().enabled = false;

					gameManagerHandler.showWatchVideo = false;
					// At timeScale 0.3 the one-second gameFail invoke below lasts about 1.0 / 0.3
					// ≈ 3.3 real seconds.
					Time.timeScale = 0.3f;
					hostageCamera.SetActive(true);
					this.gameObject.GetComponent<Animator>().SetBool("Fire", true);
					hostage.SendMessage ("died");
					Invoke("gameFail",1.0f);
					enabled = false;
				}
			}
			else {
				isHostage = false;
			}
		}

		if (!this.gameObject.tag.Equals("Enemy") && !isHostage) {
			isHostage = true;
			this.gameObject.SendMessage("scared");
		}
	}

	void gameFail(){
		// Stores the failure reason in the shared static before handing off to the game manager's
		// gameFail.
		myGameConstants.whyFail = "EnemyShotCivilian";
		gameManagerHandler.gameFail ();
	}

	/// <summary>
	/// True when enemy1 is dead, or, for an enemy, when enemy2 is dead; a null reference counts as
	/// not dead.
	/// </summary>
	bool checkIfEnemies() {
		if (isEnemy) {
			if ((enemy1 != null && enemy1.GetComponent<DamageManager>().hp <= 0)
				|| (enemy2 != null && enemy2.GetComponent<DamageManager>().hp <= 0))
			{
				return true;
			}
		}
		else if ((enemy1 != null && enemy1.GetComponent<DamageManager>().hp <= 0))
		{
			return true;
		}
		return false;
	}
}
