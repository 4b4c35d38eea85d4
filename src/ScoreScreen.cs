/*
 * Moves the score panel by game state, up to y 12 on NONE or MAINMENU and down to y 6 after one
 * second on PLAYING or GAMEOVER, and shows the live score each frame while playing. On entering
 * GAMEOVER it stores the score as the current mode's high score when it beats the saved one.
 */
using UnityEngine;
using JalleMex;

public class ScoreScreen : MonoBehaviour {
	
	public TextMesh ScoreText;
	
	private bool newHighscore = false;

	void Start()
	{
		
	}
	
	public void StateChanged()
	{
		// Stopping first lets a quick state change replace an unfinished move.
		iTween.Stop(gameObject);
		
		switch (GameManager.Instance.gameState) {
			case GameManager.GameState.NONE:
			case GameManager.GameState.MAINMENU:
				iTween.MoveTo(gameObject, iTween.Hash("y", 12, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
				break;
			case GameManager.GameState.GAMEOVER:
			
				if (GameManager.Instance.Score > PlayerStats.GetHighscoreCurrentMode())
				{
					PlayerStats.SetHighscoreCurrentMode(GameManager.Instance.Score);
				}
				
				iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", 6f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
				break;
			case GameManager.GameState.PLAYING:
				iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", 6f, "time", 1f, "easetype", iTween.EaseType.easeOutQuad));
				break;
			
		}
	}

	void Update()
	{
		if (GameManager.Instance.gameState == GameManager.GameState.PLAYING)
		{
			ScoreText.text = GameManager.Instance.Score.ToString();
			
			if (!newHighscore && GameManager.Instance.Score > PlayerStats.GetHighscoreCurrentMode())
			{
				newHighscore = true;
			}
		}
	}
}
