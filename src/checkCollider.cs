using UnityEngine;

public class checkCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log("Going");
	}

	/// <summary>
	/// Logs every trigger entry; bullets also log this object's tag.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
        print("A Raha "+other.gameObject.name);
        if (other.gameObject.tag.Equals("Bullet"))
        {
           Debug.Log(gameObject.tag+" Hit");
        }
	}
}
