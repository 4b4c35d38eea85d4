/*
 * Links touch input to the two side belts and pedals during play. A touch on the left half of the
 * screen swings the left pedal and checks the left belt, and a touch on the right half does the
 * same on the right. It subscribes to EasyTouch on entering play, unsubscribes on the other listed
 * states, and passes speed changes to both side belts.
 */
using JalleMex;
using UnityEngine;

public class Factory : Singleton<Factory>
{
    public GameObject BeltLeft;
    public GameObject BeltRight;
    public GameObject BeltTop;
    public GameObject BeltBottom;
    
    public GameObject PedalLeft;
    public GameObject PedalRight;


    void Start()
    {
    }

    public void StateChanged()
    {
        switch(GameManager.Instance.gameState)
        {
            case GameManager.GameState.PLAYING:
                EasyTouch.On_TouchStart += HandleOn_TouchStart;
                // Destroys every object tagged CleanOnStartup, so tagged objects left in the scene
                // are removed when play starts.
                RemoveUnneededObjects();
                break;
            case GameManager.GameState.NONE:
            case GameManager.GameState.MAINMENU:
            case GameManager.GameState.GAMEOVER:
            case GameManager.GameState.SHARING:
                EasyTouch.On_TouchStart -= HandleOn_TouchStart;
                break;
        }
    }

    void RemoveUnneededObjects()
    {
        GameObject[] leftovers = GameObject.FindGameObjectsWithTag("CleanOnStartup");
        for (int i = 0; i < leftovers.Length; i++)
        {
            Destroy(leftovers[i]);
        }
    }
    
    void HandleOn_TouchStart (Gesture gesture)
    {
    	// A touch exactly on the centre column matches neither branch and is ignored; integer
    	// division turns a width of 1081 into a midpoint of 540.
    	if(gesture.position.x < (Screen.width / 2))
    	{
			OnTouchLeft();
    	}
    	else if(gesture.position.x > (Screen.width / 2))
    	{
			OnTouchRight();
    	}
    }

    
    void OnTouchLeft()
    {
		PedalLeft.GetComponent<Pedal>().SwingPedal();
		BeltLeft.GetComponent<Belt>().CheckObject();
    }

	void OnTouchRight()
    {
		PedalRight.GetComponent<Pedal>().SwingPedal();
		BeltRight.GetComponent<Belt>().CheckObject();
    }
    
    public void IncreaseSpeed()
    {
    	BeltLeft.GetComponent<Belt>().IncreaseSpeed();
    	BeltRight.GetComponent<Belt>().IncreaseSpeed();
    }

    public void RandomizeSpeed()
    {
        BeltLeft.GetComponent<Belt>().RandomizeSpeed();
        BeltRight.GetComponent<Belt>().RandomizeSpeed();
    }
}
