/*
 * Shares the current score through FB calls: Share logs in first when needed and shares from the
 * login callback, shareScore sets the game to SHARING while the feed is posted, and the completion
 * callback returns to GAMEOVER.
 */
using UnityEngine;
using JalleMex;

public class Social : Singleton<Social> {

	void Start ()
	{
		FB.Init(OnComplete_init);
	}
	
	public void Share()
	{
		if(!FB.IsLoggedIn)
		{
			FB.Login("", OnCompleteLogin);
		}
		else
		{
			shareScore();
		}
	}

	private void OnComplete_init()
	{
	}
	
	private void OnCompleteLogin(FBResult response)
	{
		// If login fails or is cancelled, nothing is shared and the state stays GAMEOVER.
		if(FB.IsLoggedIn)
		{
			shareScore();
		}
	}
	
	private void shareScore()
	{
		GameManager.Instance.gameState = GameManager.GameState.SHARING;
		
		string desc = "I just saved " + GameManager.Instance.Score + " cats from a horrible death! Can you save more?";
		// The singular "cat" is used only when the score is exactly 1.
		if (GameManager.Instance.Score == 1)
		{
			desc = "I just saved " + GameManager.Instance.Score + " cat from a horrible death! Can you save more?";
		}
		FB.Feed("", "https://social.example/app", "Cat Ready", "Cat Ready", desc, "http://media.example/share/share_img.jpg", "", "", "", "", null, OnCompleteShare);
	}
	
	private void OnCompleteShare(FBResult response)	
	{
		GameManager.Instance.gameState = GameManager.GameState.GAMEOVER;
	}
}
