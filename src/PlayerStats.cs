/*
 * Keeps three per-mode high scores in PlayerPrefs under fixed keys and routes current-mode reads
 * and writes by GameManager's gameType.
 */
using UnityEngine;
using JalleMex;

public class PlayerStats {
	
	public static int GetHighscoreOriginal()
	{
		// PlayerPrefs.GetInt returns 0 for a key never set, so a fresh install reads 0 for every
		// mode.
		return PlayerPrefs.GetInt("highscore");
	}
	
	public static int GetHighscoreArcade()
	{
		return PlayerPrefs.GetInt("highscorearcade");
	}
	
	public static int GetHighscoreBroken()
	{
		return PlayerPrefs.GetInt("highscorebroken");
	}
	
	public static void SetHighscoreOriginal(int score)
	{
		PlayerPrefs.SetInt("highscore", score);
	}

	public static void SetHighscoreArcade(int score)
	{
		PlayerPrefs.SetInt("highscorearcade", score);
	}

	public static void SetHighscoreBroken(int score)
	{
		PlayerPrefs.SetInt("highscorebroken", score);
	}
	
	/// <summary>
	/// Writes without comparing; ScoreScreen checks that the score is higher first. A gameType
	/// outside the three cases writes nothing.
	/// </summary>
	public static void SetHighscoreCurrentMode(int score)
	{
		switch (GameManager.Instance.gameType)
		{
			case GameManager.GameType.ORIGINAL:
				SetHighscoreOriginal(score);
				break;
			case GameManager.GameType.ARCADE:
				SetHighscoreArcade(score);
				break;
			case GameManager.GameType.BROKEN:
				SetHighscoreBroken(score);
				break;
		}
	}
	
	public static int GetHighscoreCurrentMode()
	{
		// Starts at 0 so an unmatched gameType reads as no high score.
		int returnVal = 0;
		
		switch (GameManager.Instance.gameType)
		{
			case GameManager.GameType.ORIGINAL:
				returnVal = GetHighscoreOriginal();
				break;
			case GameManager.GameType.ARCADE:
				returnVal = GetHighscoreArcade();
				break;
			case GameManager.GameType.BROKEN:
				returnVal = GetHighscoreBroken();
				break;
		}
		
		return returnVal;
	}
}
