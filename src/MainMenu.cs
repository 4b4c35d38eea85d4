/*
 * Main menu with three mode buttons, their high scores, and a horizontally swipeable row of
 * passport cards, one per non-screenshot belt object. On entering MAINMENU, StateChanged recenters
 * the menu at x 0, rebuilds the cards, wires the buttons and touch-start listener, and eases the
 * menu up; leaving unwires all of these and drops it to y -20. A touch start away from the menu
 * object starts a drag: TouchDown moves the menu with the finger, TouchUp switches to Easing, and
 * Update then springs back inside the bounds or coasts with decaying speed.
 */
using UnityEngine;
using JalleMex;

public class MainMenu : Singleton<MainMenu> {
	
	public TextMesh ScoreOriginal;
	public TextMesh ScoreArcade;
	public TextMesh ScoreBroken;
	
	public EasyTouchButton ButtonOriginal;
	public EasyTouchButton ButtonArcade;
	public EasyTouchButton ButtonBroken;
	
	public GameObject GetFullVersion;
	
	/// <summary>
	/// World-space position of the previous touch sample, used to turn each TouchDown into an x
	/// delta.
	/// </summary>
	private Vector2 prevTouchPos = Vector2.zero;
	
	public GameObject PassportItem;
	private System.Collections.Generic.List<GameObject> PassportItems = new System.Collections.Generic.List<GameObject>();
	
	private enum SwipeState
	{
		None,
		Dragging,
		Easing
	}
	private SwipeState swipeState = SwipeState.None;
	/// <summary>
	/// Last horizontal move in world units; during Easing it works as a per-frame velocity that
	/// decays.
	/// </summary>
	private float dragDistance = 0f;
	
	void Start()
	{
		// The paid build moves the full-version prompt to z 10, the same depth PassportScreen uses
		// for layers it hides.
		if (Singleton<GameManager>.Instance.appType == GameManager.AppType.PAID)
		{
			Vector3 pos = GetFullVersion.transform.position;
			pos.z = 10f;
			GetFullVersion.transform.position = pos;
		}
	}
	
	void Update()
	{
		if (GameManager.Instance.gameState == GameManager.GameState.MAINMENU)
		{
			switch (swipeState)
			{
				case SwipeState.None:
					break;
				case SwipeState.Dragging:
					break;
				case SwipeState.Easing:
					// Valid x runs from 0, the first card, down to minus the last card's local x;
					// beyond either edge a 0.2 s easeOutBack tween snaps the menu back to that
					// edge.
					if (transform.position.x > 0f)
					{
						iTween.MoveTo(gameObject, iTween.Hash("time", 0.2f, "x", 0, "easetype", iTween.EaseType.easeOutBack));
						dragDistance = 0f;
					}
					else if (PassportItems.Count > 0 && transform.position.x < -PassportItems[PassportItems.Count - 1].transform.localPosition.x)
					{
						iTween.MoveTo(gameObject, iTween.Hash("time", 0.2f, "x", -PassportItems[PassportItems.Count - 1].transform.localPosition.x, "easetype", iTween.EaseType.easeOutBack));
						dragDistance = 0f;
					}
					else
					{
						// Example: dragDistance 1.0 moves 1.0, then 0.9, 0.81 and so on; it falls
						// below 0.1 after 22 frames, covering about 9 units in total before
						// coasting stops.
						Vector3 pos = transform.position;
						pos.x += dragDistance;
						transform.position = pos;
						
						dragDistance *= 0.9f;
						if (Mathf.Abs(dragDistance) < 0.1f)
						{
							dragDistance = 0f;
							swipeState = SwipeState.None;
						}
					}
					break;
			}
		}
	}
	
	public void StateChanged()
	{
		// Stopping tweens first keeps an exit or snap-back tween from fighting the new state's
		// tween.
		iTween.Stop(gameObject);
		
		switch (GameManager.Instance.gameState) {
			case GameManager.GameState.NONE:break;
			case GameManager.GameState.MAINMENU:
				
				Vector3 mainMenuStartPos = transform.position;
				mainMenuStartPos.x = 0f;
				transform.position = mainMenuStartPos;
				
				// Rebuilt each time the menu opens so the cards show current belt object progress.
				CreatePassportItems();
				
				ButtonOriginal.onTouchUp += onTouch_Original;
				ButtonArcade.onTouchUp += onTouch_Arcade;
				ButtonBroken.onTouchUp += onTouch_Broken;
				
				SetScoreText();
				
				iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", 0, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
				
				EasyTouch.On_TouchStart += HandleOn_TouchStart;
				break;
			case GameManager.GameState.PLAYING:
			case GameManager.GameState.GAMEOVER:
			case GameManager.GameState.SHARING:
			
				ButtonOriginal.onTouchUp -= onTouch_Original;
				ButtonArcade.onTouchUp -= onTouch_Arcade;
				ButtonBroken.onTouchUp -= onTouch_Broken;
			
				EasyTouch.On_TouchStart -= HandleOn_TouchStart;
				
				iTween.MoveTo(gameObject, iTween.Hash("y", -20f, "time", 1f, "easetype", iTween.EaseType.easeInBack));
				break;
		}
	}
	
	void CreatePassportItems()
	{
		// Old cards are destroyed before the list is rebuilt, so repeated visits don't stack
		// duplicates.
		for (int i = 0; i < PassportItems.Count; i++)
		{
			Destroy(PassportItems[i]);
		}
		PassportItems.Clear();

		// Cards start 8 units right of the menu origin and step 8 apart; with three cards they sit
		// at local x 8, 16 and 24, making the left swipe bound -24.
		float startPosX = 8f;
		
		float yPos = -1.5f;
		float padding = 8f;
		
		PassportItems = new System.Collections.Generic.List<GameObject>(); 
		for (int i = 0; i < BeltObjectManager.Instance.BeltObjects.Count; i++)
		{
			if (BeltObjectManager.Instance.BeltObjects[i].type == BeltObject.BeltObjectType.Screenshot)
			{
				continue;
			}
			
			GameObject item = Instantiate(PassportItem, transform.position, Quaternion.identity) as GameObject;
			item.transform.parent = transform;
			item.transform.localPosition = new Vector3(startPosX, yPos, transform.position.z);
			item.GetComponent<PassportScreen>().SetBeltObject(BeltObjectManager.Instance.BeltObjects[i]);
			PassportItems.Add(item);
			
			startPosX += padding;
		}
	}
	
	void HandleOn_TouchStart (Gesture gesture)
	{
		// A touch on the menu's own object resets all three high scores and all belt object data;
		// a touch elsewhere during MAINMENU starts a drag.
		if (gesture.pickObject == gameObject)
		{
			PlayerStats.SetHighscoreOriginal(0);
			PlayerStats.SetHighscoreArcade(0);
			PlayerStats.SetHighscoreBroken(0);
			
			BeltObjectManager.Instance.ResetAllObjectData();
		}
		else if (GameManager.Instance.gameState == GameManager.GameState.MAINMENU)
		{
			iTween.Stop(gameObject);
			
			// The TouchDown and TouchUp listeners live for a single drag; HandleOn_TouchUp removes
			// them.
			EasyTouch.On_TouchUp += HandleOn_TouchUp;
			EasyTouch.On_TouchDown += HandleOn_TouchDown;
			
			swipeState = SwipeState.Dragging;
			prevTouchPos = Camera.main.ScreenToWorldPoint(gesture.position);
		}
	}

	void HandleOn_TouchDown (Gesture gesture)
	{
		if (swipeState == SwipeState.Dragging)
		{
			// With no cards there is nothing to drag.
			if (PassportItems.Count == 0)
			{
				return;
			}
			
			float dragMultiplier = 1f;
			
			
			if (transform.position.x > 0f)
			{
				// Past an edge the finger's movement is scaled down by the overshoot, e.g. at x
				// 1.5 the multiplier is 1 - 1.5/3 = 0.5, giving a rubber-band feel.
				dragMultiplier = 1f - transform.position.x/3f;
			}
			else if (transform.position.x < -PassportItems[PassportItems.Count-1].transform.localPosition.x)
			{
				dragMultiplier = 1f - Mathf.Abs(transform.position.x+PassportItems[PassportItems.Count-1].transform.localPosition.x)/3f;
			}
			
			dragDistance = (Camera.main.ScreenToWorldPoint(gesture.position).x - prevTouchPos.x) * dragMultiplier;
			
			// Storing the new sample keeps each delta relative to the previous event rather than
			// to the drag start.
			prevTouchPos = Camera.main.ScreenToWorldPoint(gesture.position);
			
			Vector3 pos = transform.position;
			pos.x += dragDistance;
			transform.position = pos;
		}
	}

	void HandleOn_TouchUp (Gesture gesture)
	{
		EasyTouch.On_TouchUp -= HandleOn_TouchUp;
		EasyTouch.On_TouchDown -= HandleOn_TouchDown;
		
		// Update then coasts on the last dragDistance or snaps back past an edge.
		swipeState = SwipeState.Easing;
	}
	
	void SetScoreText()
	{
		ScoreOriginal.text = PlayerStats.GetHighscoreOriginal().ToString();
		ScoreArcade.text = PlayerStats.GetHighscoreArcade().ToString();
		ScoreBroken.text = PlayerStats.GetHighscoreBroken().ToString();
	}
	
	private void onTouch_Original()
	{
		GameManager.Instance.gameType = GameManager.GameType.ORIGINAL;
		GameManager.Instance.gameState = GameManager.GameState.PLAYING;
	}
	
	private void onTouch_Arcade()
	{
		GameManager.Instance.gameType = GameManager.GameType.ARCADE;
		GameManager.Instance.gameState = GameManager.GameState.PLAYING;
	}
	
	private void onTouch_Broken()
	{
		GameManager.Instance.gameType = GameManager.GameType.BROKEN;
		GameManager.Instance.gameState = GameManager.GameState.PLAYING;	
	}
}
