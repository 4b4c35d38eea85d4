/*
 * Runs one conveyor belt. It lays copies of a block prefab along a vertical span and scrolls them
 * downward each frame while the game is playing. Any block that falls past the bottom edge is
 * recycled to the top with a newly chosen object. StateChanged tweens the belt between its menu
 * and in-game positions and resets its speed. CheckObject hits whichever block last entered the
 * belt's trigger, and the speed can be raised step by step toward a maximum or picked at random
 * between the start and maximum speeds.
 */
using UnityEngine;
using System.Collections.Generic;
using JalleMex;

public class Belt : MonoBehaviour
{
    public Vector3 PositionInGame;
    public Vector3 PositionInMenu;
    
    public GameObject BlockContainer;
    public GameObject BeltBlock;
    public float BeltLength;
	public Belt connectedBelt;
	
    private BeltBlock _activeBlock;
	
	private List<GameObject> _blocks = new List<GameObject>();
    
    private float _beltSpeed = 1.4f;

    
    /// <summary>
    /// The larger of the prefab renderer's height and width, so block spacing follows the longest
    /// side whichever way the sprite is turned; BeltObjectAnimator reads it to move at the belt's
    /// pace.
    /// </summary>
    public float blockBounds
    {
    	get
    	{
            return (BeltBlock.GetComponent<Renderer>().bounds.size.y > BeltBlock.GetComponent<Renderer>().bounds.size.x) ? BeltBlock.GetComponent<Renderer>().bounds.size.y : BeltBlock.GetComponent<Renderer>().bounds.size.x;
    	}
    }

    public float BeltSpeed
    {
        get
        {
            return _beltSpeed;
        }
        set
        {
            _beltSpeed = value;
        }
    }

    void Start()
	{
        iTween.Init(gameObject);
        // A zero-time move places the belt at its menu position as soon as it starts.
        iTween.MoveTo(gameObject, iTween.Hash("x", PositionInMenu.x, "y", PositionInMenu.y, "z", PositionInMenu.z, "time", 0f));
		
        CreateBlocks();
	}

    void Update()
    {
        if(_blocks.Count == 0) return;
        if(GameManager.Instance.gameState != GameManager.GameState.PLAYING) return;
        
        float bounds = (BeltBlock.GetComponent<Renderer>().bounds.size.y > BeltBlock.GetComponent<Renderer>().bounds.size.x) ? BeltBlock.GetComponent<Renderer>().bounds.size.y : BeltBlock.GetComponent<Renderer>().bounds.size.x;
    	// Lerp from 0 to the block size by the frame delta is size times delta, then scaled by
    	// speed; for example, size 1, delta 0.02 and speed 1.4 move every block 0.028 units this
    	// frame.
    	float distance = Mathf.Lerp(0, bounds, Time.smoothDeltaTime) * _beltSpeed;
		
		// The loop runs over a copy because its body removes blocks from _blocks and inserts them
		// again.
		new List<GameObject>(_blocks).ForEach((GameObject obj) => 
        	{
        		Vector3 pos = obj.transform.localPosition;
            	pos.y -= distance;
            	obj.transform.localPosition = pos;
            
            	// A block below half the belt length moves to one block size above the current
            	// first block and becomes entry 0, which keeps the list ordered from top to
            	// bottom.
            	if(pos.y < -(BeltLength/2))
            	{
                    _blocks.Remove(obj);
					
                    GameObject previousBlock = _blocks[0];
            		pos = previousBlock.transform.localPosition;
		            pos.y += bounds;
            		obj.transform.localPosition = pos;
					
            		_blocks.Insert(0, obj);
                    
                    BeltBlock beltBlock = obj.GetComponent<BeltBlock>();
                    if(beltBlock != null)
                    {
                        // The new object is chosen from the block now directly below it, passed in
                        // as previousBlock.
                        beltBlock.RandomizeBeltObject(previousBlock);
                    }
            	}
        	});
    }

    public void StateChanged()
    {
        switch (GameManager.Instance.gameState)
        {
            case GameManager.GameState.NONE:
                break;
            case GameManager.GameState.MAINMENU:
                iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "x", PositionInMenu.x, "y", PositionInMenu.y, "z", PositionInMenu.z, "time", 1f));
                break;
            case GameManager.GameState.PLAYING:
                // Each new game restarts at the manager's start speed before the belt slides into
                // play.
                _beltSpeed = GameManager.Instance.BeltStartSpeed;
                iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "x", PositionInGame.x, "y", PositionInGame.y, "z", PositionInGame.z, "time", 1f));
                break;
            case GameManager.GameState.GAMEOVER:
                iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "x", PositionInMenu.x, "y", PositionInMenu.y, "z", PositionInMenu.z, "time", 1f));
                break;
        }
    }

    private void CreateBlocks()
    {
        if(BeltBlock == null) return;

        float bounds = (BeltBlock.GetComponent<Renderer>().bounds.size.y > BeltBlock.GetComponent<Renderer>().bounds.size.x) ? BeltBlock.GetComponent<Renderer>().bounds.size.y : BeltBlock.GetComponent<Renderer>().bounds.size.x;
        // The loop test rounds the count up: length 10 and size 3 give 3.33, so i runs from 0 to 3
        // and four blocks are made at y = 5, 2, -1 and -4.
        float numBlocks = (BeltLength / bounds);
        float numY = BeltLength / 2;
        for (int i = 0; i < numBlocks; i++)
        {
            GameObject obj = Instantiate(BeltBlock, Vector3.zero, BeltBlock.transform.rotation) as GameObject;
            obj.transform.parent = BlockContainer.transform;
            
            BeltBlock b = obj.GetComponent<BeltBlock>();
            if(b != null)
            {
            	b.belt = this;
            }
            
            Vector3 newPosition = new Vector3(0, numY - (i * bounds), 0);
            obj.transform.localPosition = newPosition;
            _blocks.Add(obj);
        }
    }

    /// <summary>
    /// The value stays set until another collider enters; a collider without a BeltBlock sets it to
    /// null.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        _activeBlock = other.GetComponent<BeltBlock>();
    }

    public void CheckObject()
    {
        if (_activeBlock == null) return;

		if(GameManager.Instance.gameState == GameManager.GameState.PLAYING)
		{
            _activeBlock.Hit();
        }
    }
    
    public void IncreaseSpeed()
    {
    	// Below the maximum, the mode's increment is added even if that passes the maximum (2.9
    	// plus 0.2 gives 3.1); at or above it, only the max-speed notice is requested.
    	if(_beltSpeed < GameManager.Instance.BeltMaxSpeed)
    	{
			_beltSpeed += GameManager.Instance.SpeedIncrement;
            
			if(GameManager.Instance.gameType == GameManager.GameType.ORIGINAL)
			{
				GameManager.Instance.ShowSpeedUp();
			}
    	}
    	else
    	{
            GameManager.Instance.ShowMaxSpeed();
    	}
    }

    public void RandomizeSpeed()
    {
        // This is a uniform pick in the range [start, max]: with 1.4 and 3.0, a Random.value of
        // 0.5 gives 2.2.
        _beltSpeed = GameManager.Instance.BeltStartSpeed + (Random.value * (GameManager.Instance.BeltMaxSpeed - GameManager.Instance.BeltStartSpeed));
    }
}
