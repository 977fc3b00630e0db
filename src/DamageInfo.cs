using UnityEngine;

public class DamageInfo : MonoBehaviour {
	public int damage;
	public string damageType;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Overwrites both fields; the last call wins, nothing accumulates.
	/// </summary>
	public void storeInfo(int d ,string dT)
	{
		damage = d; damageType = dT;
	}
}
