/*
 * Holds player progress and statistics in static fields and mirrors them to PlayerPrefs. Load
 * reads the keys only when an ArrowLevel key exists, so a fresh install keeps the defaults. Save
 * writes them all back and flushes. After loading, the bow values and arrow level are always reset
 * from the upgrade flag, overriding stored values.
 */
using UnityEngine;

public class _PlayerStats : MonoBehaviour
{
	/// <summary>
	/// One slot per level, 15 in all, saved under keys High0–High14 and Played0–Played14.
	/// </summary>
	public static int[] highScore = new int[15];
	public static int[] hasPlayed = new int[15];
	public static int arrowLevel;
	public static int upgraded;
	public static int levelPlaying;
	public static int bullsHit;
	public static int targetsDestroyed;
	public static int gamesPlayed;
	public static float bowPower;
	public static float bowSpeed;
	public static float shotsFired;
	public static float shotsHit;
	public static float longestChain;
	public static float timePlayed;
	public static float accuracy;
	/// <summary>
	/// Neither threshold is saved or loaded, so each run starts with these values.
	/// </summary>
	public static int goldScore = 5000;
	public static int silverScore = 2500;
	/// <summary>
	/// Loop counter shared by Load and Save.
	/// </summary>
	static int i;

	public static void Load()
	{
		if(PlayerPrefs.HasKey("ArrowLevel"))
		{
			for(i = 0; i < highScore.Length; i++)
			{
				highScore[i] = PlayerPrefs.GetInt("High" + i);
				hasPlayed[i] = PlayerPrefs.GetInt("Played" + i);
			}
			arrowLevel = PlayerPrefs.GetInt("ArrowLevel");
			bowPower = PlayerPrefs.GetFloat("BowPower");
			bowSpeed = PlayerPrefs.GetFloat("BowSpeed");
			bullsHit = PlayerPrefs.GetInt("BullsHit");
			targetsDestroyed = PlayerPrefs.GetInt("TargetsDestroyed");
			gamesPlayed = PlayerPrefs.GetInt("GamesPlayed");
			shotsFired = PlayerPrefs.GetFloat("ShotsFired");
			shotsHit = PlayerPrefs.GetFloat("ShotsHit");
			longestChain = PlayerPrefs.GetFloat("LongestChain");
			timePlayed = PlayerPrefs.GetFloat("TimePlayed");
			accuracy = PlayerPrefs.GetFloat("Accuracy");
			upgraded = PlayerPrefs.GetInt("Upgrade");
		}
		// upgraded == 1 gives power 1.2, speed 3 and arrow level 1; any other value, including 0
		// with no save, gives 1, 1 and 0.
		if(upgraded == 1)
		{
			bowPower = 1.2f;
			bowSpeed = 3;
			arrowLevel = 1;
		}
		else
		{
			bowPower = 1;
			bowSpeed = 1;
			arrowLevel = 0;
		}
	}

	public static void Save()
	{
		for(i = 0; i < highScore.Length; i++)
		{
			PlayerPrefs.SetInt("High" + i, highScore[i]);
			PlayerPrefs.SetInt("Played" + i, hasPlayed[i]);
		}
		PlayerPrefs.SetInt("ArrowLevel", arrowLevel);
		PlayerPrefs.SetFloat("BowPower", bowPower);
		PlayerPrefs.SetFloat("BowSpeed", bowSpeed);
		PlayerPrefs.SetInt("BullsHit", bullsHit);
		PlayerPrefs.SetInt("TargetsDestroyed", targetsDestroyed);
		PlayerPrefs.SetInt("GamesPlayed", gamesPlayed);
		PlayerPrefs.SetFloat("ShotsFired", shotsFired);
		PlayerPrefs.SetFloat("ShotsHit", shotsHit);
		PlayerPrefs.SetFloat("LongestChain", longestChain);
		PlayerPrefs.SetFloat("TimePlayed", timePlayed);
		PlayerPrefs.SetFloat("Accuracy", accuracy);
		PlayerPrefs.SetInt("Upgrade", upgraded);
		// Flushes the values set above to storage.
		PlayerPrefs.Save();
	}
}
