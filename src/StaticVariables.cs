/*
 * Holds game state as static fields that any script reads and writes without an instance; the
 * initializers are the starting defaults. resetValues puts health back to 100 and the timer to 60,
 * zeroes the animal death count, and clears the crocodile, death, attack and pause flags. Score,
 * level and the other fields are left unchanged.
 */
using UnityEngine;

public class StaticVariables {

	public static bool isHorseMoving;
	public static bool soundsEnabled =true;
	
	public static int mScore;
	public static float mHealth =100;
	public static int gameMode =2;
	
	public static float timeFloat =60;
	
	
	public static int TigerID =1;
	public static bool TigerAttack;
	
	public static bool isDeathAppear;
	public static bool CrocodileHealth;
	
	public static bool iseffects = true;
	public static bool isSound = true;
	
	public static bool game_Pause;
	public static bool isTouchPressed;
	public static bool isJumpButton;
	
	public static int hurdlecrossed;
	public static bool hurdleTouched;
	
	public static int score;
	public static bool isGameOver;
	public static int currentLevel;
	
	public static float xpos;
	public static float ypos;
	public static float zpos;
	
	public static int HorseSelect;
	
	public static int NoofAnimalsDied;
	
	public static bool issetting = true;
	
	public static bool isAttackAppear;
	

	
	void Start ()
	{
		isGameOver = false;
	}
	
	
	public static void resetValues()
	{
		CrocodileHealth = false;
		isDeathAppear = false;
		timeFloat =60;
		NoofAnimalsDied=0;
		mHealth = 100;
		TigerAttack = false;
		
		NoofAnimalsDied=0;
		
		game_Pause=false;
	}
}
