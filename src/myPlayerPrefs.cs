/// <summary>
/// The PlayerPrefs key names. A value saved under one name is read under the same one, and the
/// scripts that use the literals ("Coins", "Gun", "CurrentLevel", ...) share these.
/// </summary>
public class myPlayerPrefs
{
	public const string coins = "Coins";
	public const string gun = "Gun";
	public const string gun2 = "Gun2";
	public const string gun3 = "Gun3";
	public const string currentLevel = "CurrentLevel";
	public const string what2Load = "What2Load";
	public const string removeAds = "removeAds";
	public const string totalUnlockedLevels = "LevelsUnlocked";
	public const string isAudio = "isAudio";
	public const string isJoystick = "isJoystick";
	public const string difficultyMode = "difficultyMode";
	public const string isDoubleHealth = "isDoubleHealth";
	public const string isQuickReload = "isQuickReload";
	public const string isSurvivalMode = "isSurvivalMode";
	public const string levelToBeLoaded = "levelToBeLoaded";
}
