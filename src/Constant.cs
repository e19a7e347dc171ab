using UnityEngine;
/// <summary>
/// Game-wide state in static fields lives for one app run and is lost on restart; only the
/// PlayerPrefs helpers below persist anything.
/// </summary>
public static class Constant
{
	public static bool IsPuppyHave;
	public static int Selected_Level;
	public static float xp;
	public static float Currenthealth;
	public static float maxHealth;
	public static int EnemyTaskLevelBase;
	public static string CurrentScene;
	public static float CurrentXP;
	public static float MaxXp;
	public static int Playerlevel;
	public static int LevelBaseCoins;
	public static int Energy;
	#region SheepMan
	public static int HenTaskToKill;
	public static int RabitTaskToKill;
	public static int SheepTaskToKill;
	public static int StagTaskToKill;
	public static int ZebraTaskToKill;
	public static int CowTaskToKill;
	public static int crocodileTaskToKill;

	public static int WolfTaskToKill;
	public static int BearTaskToKill;
	public static int ElephantTaskToKill;
	public static int RhinoTaskToKill;

	public static int FoxTaskToKill;
	public static int PantherTaskToKill;
	public static int LionTaskToKill;
	#endregion


	public static int puppyCount;

	public static float PayerCurrentXP;

	public static bool Isnext;
	public static bool IsAdDisplayed;
	public static bool IsNeXtLevelUnlock;
	public static bool IsFirstTimeEnergyDeduct;
	public static bool IsWaterDrank;
	public static bool IsDialogShow;

	public static int TotalEnemyToKIll;
	public static bool isPlayerAttack;
	public static bool IsPlayerCanMove;

	public static int currentLevel = 1; 
	/// <summary>
	/// 30 levels at 10 per episode gives 3 episodes, the same count as the unlockepisode products
	/// below.
	/// </summary>
	public static int totalLevel = 30;
	public static int totalEpisodeLevel = 10;

	public static int NumberOfLeveUnlock = 1;


	public static string level = "Level";
	public static string Episode = "Episode";

	public static string XP = "PlayerXP";
	public static string MaxXP = "MaxXp";
	public static string PlayerLevel = "PlayerLevel";

	/// <summary>
	/// The text of these keys names saved PlayerPrefs entries; changing it orphans whatever players
	/// already saved under the old text.
	/// </summary>
	public static string Friend1 = "friend1";
	public static string Friend2 = "friend2";
	public static string Wife = "Wife";

	public static string PuppyCount="Puppies";
	public static string PuppyAdult="Adult";


	//Sound Status
	public static string MenuMusic = "MenuMusic";
	public static string GamePlayMusic = "GamePlayMusic";
	public static string Sound = "Sound";
	public static string RateUs = "RateUs";

	/// <summary>
	/// Set puppies adult.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetPuppiesAdult(bool state)
	{
		
		// PlayerPrefs has no bool type, so true is stored as 1 and false as 0. No Save call
		// follows; Unity writes prefs to disk on a normal quit, so a crash can lose the change.
		PlayerPrefs.SetInt (PuppyAdult,state?1:0);
	}
	/// <summary>
	/// Get the puppy adult
	/// </summary>
	/// <returns><c>true</c>, if puppies adult was gotten, <c>false</c> otherwise.</returns>
	public static bool GetPuppiesAdult()
	{
		// GetInt returns 0 for a missing key, so this reads false until first set; any stored
		// value other than 1 also reads false.
		int iState = PlayerPrefs.GetInt (PuppyAdult);
		if (iState == 1)
			return true;
		else
			return false;
	}


	/// <summary>
	/// Sets the friend1 status.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetFriend1Status(bool state)
	{

		PlayerPrefs.SetInt (Friend1,state?1:0);
	}
	/// <summary>
	/// Get Friend1 Status
	/// </summary>
	/// <returns><c>true</c>, if friend1 status is set, <c>false</c> otherwise.</returns>
	public static bool Getfriend1Status()
	{
		int iState = PlayerPrefs.GetInt (Friend1);
		if (iState == 1)
			return true;
		else
			return false;
	}


	/// <summary>
	/// Sets the Friend2 status.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetFriend2Status(bool state)
	{

		PlayerPrefs.SetInt (Friend2,state?1:0);
	}
	/// <summary>
	/// Get Friend 2Status
	/// </summary>
	/// <returns><c>true</c>, if friend2 status is set, <c>false</c> otherwise.</returns>
	public static bool Getfriend2Status()
	{
		int iState = PlayerPrefs.GetInt (Friend2);
		if (iState == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Sets the wife status.
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public static void SetWifeStatus(bool state)
	{

		PlayerPrefs.SetInt (Wife,state?1:0);
	}
	/// <summary>
	/// Get wife Status
	/// </summary>
	/// <returns><c>true</c>, if wife status is set, <c>false</c> otherwise.</returns>
	public static bool GetWifeStatus()
	{
		int iState = PlayerPrefs.GetInt (Wife);
		if (iState == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Enable/Disable Menu Music Status
	/// </summary>
	/// <param name="state"></param>
	public static void SetMusicStatus(bool state)
	{
		PlayerPrefs.SetInt (MenuMusic, state ? 1 : 0);
	}
	/// <summary>
	/// Returns Status of Music
	/// </summary>
	/// <returns></returns>
	public static bool GetMusicStatus()
	{
		// On a fresh install the key is missing, so music and sound both read as off until a
		// setter runs.
		int iState = PlayerPrefs.GetInt (MenuMusic);
		if (iState == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Enable/Disable Sound Status
	/// </summary>
	/// <param name="state"></param>
	public static void SetSoundStatus(bool state)
	{
		PlayerPrefs.SetInt (Sound, state ? 1 : 0);
	}
	/// <summary>
	/// Returns Status of Sound
	/// </summary>
	/// <returns></returns>
	public static bool GetSoundStatus()
	{
		int iState = PlayerPrefs.GetInt (Sound);
		if (iState == 1)
			return true;
		else
			return false;
	}

	/// <summary>
	/// Enable/Disable RateUs Status
	/// </summary>
	/// <param name="state"></param>
	public static void SetRateUsStatus(bool state)
	{
		PlayerPrefs.SetInt (RateUs, state ? 1 : 0);
	}
	/// <summary>
	/// Returns Status of RateUs
	/// </summary>
	/// <returns></returns>
	public static bool GetRateUsStatus()
	{
		int iState = PlayerPrefs.GetInt (RateUs);
		if (iState == 1)
			return true;
		else
			return false;
	}

	public static string PlayerCoins = "Coins";
	public static int MaxEnergy = 7;
	public static string PlayerEnergy = "PlayerEnergy";
	public static string EnergyTime="sysString";
	public static string EnergyTimeInSeconds="TimerInSeconds";
	public static int NextLevelUnlockValue = 1500;
	public static int EnergyRefillValue = 1000;
	public static int DogAttack = 20;


	public static string HomeScreen = "MainMenu";
	public static string GameplayScreen = "GamePlay";
	public static string LoadingScreen="Loading";


	public static string Tip1="Tip: Hunt if needed to get food. Find water and fullfil your thirst.";
	public static string Tip2="Tip: Keep collecting your food and drink water when required.";
	public static string Tip3="Tip: Maintain your energy & thirst as this is the key to survive.";

	/// <summary>
	/// One objective text per level of an episode: ten texts for a totalEpisodeLevel of 10.
	/// </summary>
	public static string ObjectiveLvl1="Rider! Kill 2 of the supporters of your enemies.";
	public static string ObjectiveLvl2="Good! 3 of your enemies are walking along a park, find them and kill!";
	public static string ObjectiveLvl3="WellDone Rider! 2 thieves are roaming along a building, go and kill them! ";
	public static string ObjectiveLvl4="Robbers are Searching For You Be Carefull While Killing Them. ";
	public static string ObjectiveLvl5="Killers of your father are talking or road, don't loose the opportunity.";
	public static string ObjectiveLvl6="WellDone Ghost! Find 4 ruffians along beach side and kill.";
	public static string ObjectiveLvl7=" Some violents are roaming in city, take action against them";
	public static string ObjectiveLvl8=" WellDone! Time to kill your enemies, just do it!!!";
	public static string ObjectiveLvl9="You are going right way, safe the city from robbers!!!";
	public static string ObjectiveLvl10="So Rider! You have killed all of killers of your father, now finish your job after killing some cheap ruffians. :)";



	public static string Package_Name="YOUR_APP_PACKAGE_NAME";

	public static string InApp_Package01 = "coins2000";
	public static string InApp_Package02 = "coins4000";
	public static string InApp_Package03 = "coins6000";
	public static string InApp_Package04 = "coins10000";
	public static string InApp_Package05 = "coins20000";
	public static string InApp_Package06 = "coins50000";
	public static string InApp_Package07 = "unlocklevels";
	public static string InApp_Package08 = "unlockepisode1";
	public static string InApp_Package09 = "unlockepisode2";
	public static string InApp_Package10 = "unlockepisode3";
	public static string InApp_Package11 = "removeads";

}
