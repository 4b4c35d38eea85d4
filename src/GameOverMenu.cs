/*
 * Slides the game-over panel in and out as the game state changes, with StateChanged expected on
 * each state change. Entering GAMEOVER either shows the unlock screen first, when
 * BeltObjectManager reports an unlock, and waits for a touch on it, or wires the three buttons at
 * once and eases the panel to y 0 after a one-second delay. Leaving for MAINMENU, PLAYING or
 * SHARING unwires the buttons and drops the panel to y -20.
 */
using UnityEngine;
using JalleMex;

public class GameOverMenu : Singleton<GameOverMenu> {
	
	public EasyTouchButton ButtonAgain;
	public EasyTouchButton ButtonMenu;
	
	public EasyTouchButton ButtonShare;

	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	public void StateChanged()
	{
		switch (GameManager.Instance.gameState) {
			case GameManager.GameState.NONE:break;
			case GameManager.GameState.MAINMENU:
			case GameManager.GameState.PLAYING:
			case GameManager.GameState.SHARING:
				
				// Unwiring before the exit tween keeps taps during the slide-out from firing, and
				// removing a handler that was never added leaves the delegate unchanged.
				ButtonAgain.onTouchUp -= onTouch_Again;
				ButtonMenu.onTouchUp -= onTouch_Menu;
				ButtonShare.onTouchUp -= onTouch_Share;
				
				iTween.MoveTo(gameObject, iTween.Hash("y", -20f, "time", 1f, "easetype", iTween.EaseType.easeInBack));
				break;
			case GameManager.GameState.GAMEOVER:
				
				if (BeltObjectManager.Instance.Unlock != null)
				{
					GameOverUnlockScreen.Instance.unlockName.text = BeltObjectManager.Instance.Unlock.Name;
					GameOverUnlockScreen.Instance.unlockPreview.sprite = BeltObjectManager.Instance.Unlock.normalSprite;
					GameOverUnlockScreen.Instance.ShowSelf();
					
					// The buttons are wired only once the unlock screen is dismissed in
					// OnTouch_Unlock, so the menu can't be used while the unlock card covers it.
					EasyTouch.On_TouchStart += OnTouch_Unlock;
				}
				else
				{
					ButtonAgain.onTouchUp += onTouch_Again;
					ButtonMenu.onTouchUp += onTouch_Menu;
					ButtonShare.onTouchUp += onTouch_Share;
					
					iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
					Camera.main.SendMessage("ShowAdd");
				}
				
				break;
		}
	}
	
	private void OnTouch_Unlock(Gesture gesture)
	{
		// Touches elsewhere are ignored and the listener stays attached; the first touch on the
		// unlock screen unsubscribes so later touches don't repeat this.
		if (gesture.pickObject == GameOverUnlockScreen.Instance.gameObject)
		{
			EasyTouch.On_TouchStart -= OnTouch_Unlock;
			
			GameOverUnlockScreen.Instance.HideSelf();

			ButtonAgain.onTouchUp += onTouch_Again;
			ButtonMenu.onTouchUp += onTouch_Menu;

			ButtonShare.onTouchUp += onTouch_Share;
					
			iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", 0f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
			Camera.main.SendMessage("ShowAdd");
		}
	}
	
	private void onTouch_Again()
	{
		// Each handler acts only while the state is still GAMEOVER, so a late tap during the exit
		// tween does nothing.
		if (GameManager.Instance.gameState == GameManager.GameState.GAMEOVER) {
			GameManager.Instance.gameState = GameManager.GameState.PLAYING;
		}
	}

	private void onTouch_Menu()
	{
		if (GameManager.Instance.gameState == GameManager.GameState.GAMEOVER) {
			GameManager.Instance.gameState = GameManager.GameState.MAINMENU;
		}
	}

	private void onTouch_Share()
	{
		if (GameManager.Instance.gameState == GameManager.GameState.GAMEOVER) {
			Social.Instance.Share();
		}
	}
}
