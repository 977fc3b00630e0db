/// <summary>
/// State shared between the scenes and the texts that the levels show.
/// </summary>
public class myGameConstants
{
	public static string status = "";
	public static int noOfTargets;
	public static string objective = "";
	public static string whyFail = "";
	public static string levelScreen = "";
	public static int adCountLevelEnd;
	public static int countAds;

	/// <summary>Rewarded revives watched in each of the fifteen levels.</summary>
	public static int[] watchVideoArray;

	public static string optionText = "Choose how you move: cursor keys or joystick.";

	public static string levelFailPlayerKilledText = "You died! The armed men shot you down.";
	public static string levelFailPublicKilledByEnemyText = "The enemy shot a civilian!";
	public static string levelFailPublicKilledByEnemyHintText = "Hint: take down the man who holds the hostage first.";
	public static string levelFailPublicKilledByMeText = "You killed civilians!";

	public static void setArray()
	{
		watchVideoArray = new int[15];
	}
}
