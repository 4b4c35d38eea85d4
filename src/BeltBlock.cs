/*
 * Holds one slot on a belt and the object currently shown in it. Belt recycling calls
 * RandomizeBeltObject to fill the slot. Trigger enter and exit against the belt tell that object
 * it became active or inactive, and Hit passes it on to the object's own Hit and empties the slot.
 * Entering play clears every slot's sprite and object.
 */
using UnityEngine;
using JalleMex;

[RequireComponent(typeof(AudioSource))]
public class BeltBlock : MonoBehaviour
{
    public SpriteRenderer BeltObjectRenderer;
    private BeltObject _beltObject;
    public BeltObject beltObject
    {
        get { return _beltObject; }
    }
	public Belt belt;
	
	private bool _hit;


    void Start()
    {
    }

    void Update()
    {
    }
    
    public void StateChanged()
    {
        switch (GameManager.Instance.gameState)
        {
            case GameManager.GameState.NONE:
                break;
            case GameManager.GameState.MAINMENU:

                break;
            case GameManager.GameState.PLAYING:
                BeltObjectRenderer.sprite = null;
                _beltObject = null;
                break;
            case GameManager.GameState.GAMEOVER:
                break;
        }
    }

    public void RandomizeBeltObject(GameObject previousBlock)
    {
    	// Clearing _hit lets the exit trigger report a missed object again for the new content,
    	// and the sprite's rotation is reset to upright.
    	_hit = false;
		BeltObjectRenderer.gameObject.transform.rotation = Quaternion.identity;
		
        BeltBlock b = previousBlock.GetComponent<BeltBlock>();
        // BasicCat is the fallback when the neighbouring block is empty, and with that type the
        // manager returns a fruit.
        BeltObject.BeltObjectType previousType = BeltObject.BeltObjectType.BasicCat;
        
        if(b.beltObject != null)
        {
            previousType = b.beltObject.type;
        }

        _beltObject = BeltObjectManager.Instance.GetBeltObject(previousType);
        BeltObjectRenderer.sprite = _beltObject.GetNormalSprite();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (_beltObject == null) return;
        
        if(GameManager.Instance.gameState == GameManager.GameState.PLAYING)
        {
            Belt creator = other.gameObject.GetComponent<Belt>();
            if(creator != null)
            {
            	_beltObject.SetActive(this);
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (_beltObject == null) return;

        if (GameManager.Instance.gameState == GameManager.GameState.PLAYING)
		{
            Belt creator = other.gameObject.GetComponent<Belt>();
            if(creator != null)
            {
				// A block that has already been hit is not reported inactive when it leaves the
				// belt's trigger.
				if(!_hit)
				{
					_beltObject.SetInactive(this);
				}
            }
        }
    }
    
    public void Hit()
    {
        if (_beltObject == null) return;

		if (GameManager.Instance.gameState == GameManager.GameState.PLAYING)
		{
			_hit = true;
            _beltObject.Hit(this);
            // With the object cleared, later triggers and hits on this block return early until it
            // is refilled.
            _beltObject = null;
        }
    }
    
}
