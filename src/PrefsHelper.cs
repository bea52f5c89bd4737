/*
 * Static helpers that keep money, the sound and music switches, the steering choice and the high
 * score in PlayerPrefs under fixed keys. Missing keys read as 0 money, sound and music on,
 * steering index 1 and high score 0. Only SetHighScore writes to disk at once; the other setters
 * leave that to Save.
 */
using UnityEngine;

public class PrefsHelper {

	public static int GetMoney()
	{
		return PlayerPrefs.GetInt("player_money", 0);
	}
	
	public static void SetMoney(int money)
	{
		PlayerPrefs.SetInt("player_money", money);
	}
	
	public static void AddMoney(int money)
	{
		// The value is read and then written back, so a negative amount subtracts: 100 plus -30
		// stores 70.
		int currMoney = PlayerPrefs.GetInt("player_money", 0);
		PlayerPrefs.SetInt("player_money", currMoney + money);
	}
	
	public static bool IsSoundOn()
	{
		int sound = PlayerPrefs.GetInt("is_sound_on", 1);
		return sound == 1;
	}
	
	public static void SetSoundOn(bool status)
	{
		int sound = status?1:0;
		PlayerPrefs.SetInt("is_sound_on", sound);
	}
	
	public static bool IsMusicOn()
	{
		int music = PlayerPrefs.GetInt("is_music_on", 1);
		return music == 1;
	}
	
	public static void SetMusicOn(bool status)
	{
		int music = status?1:0;
		PlayerPrefs.SetInt("is_music_on", music);
	}

	public static void SetSteeringTypeIndex(int index)
	{
		PlayerPrefs.SetInt ("steering_type", index);
	}

	public static int GetSteeringTypeIndex()
	{
		return PlayerPrefs.GetInt ("steering_type", 1);
	}
	
	public static void Save()
	{
		PlayerPrefs.Save();
	}

	// high score
	public static void SetHighScore(int score)
	{
		PlayerPrefs.SetInt("high_score", score);
		PlayerPrefs.Save ();
	}

	public static int GetHighScore()
	{
		return PlayerPrefs.GetInt ("high_score", 0);
	}
}
