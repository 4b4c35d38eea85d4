/*
 * Sorts the configured belt objects into fruits, playable cats and still-locked cats, and gives
 * belt blocks random picks from them. After a fruit, the next object is a cat or a fruit with even
 * odds; after anything else it is a fruit. Entering the menu or play clears the unlock state and
 * rebuilds the lists, and game over has each object save its data. CheckUnlocks releases at most
 * one locked special cat per session once the score reaches its threshold.
 */
using System.Collections.Generic;
using System.Linq;
using JalleMex;
using UnityEngine;

public class BeltObjectManager : Singleton<BeltObjectManager>
{
    public List<BeltObject> BeltObjects;
	
	private List<BeltObject> Fruits = new List<BeltObject>();
	private List<BeltObject> Cats = new List<BeltObject>();
	private List<BeltObject> LockedCats = new List<BeltObject>();
	
	private bool _catUnlocked;
	
    private BeltObject _unlock;
    public BeltObject Unlock
    {
		get { return _unlock; }
    }
	

    void Start()
    {
		CreateQuickAccessLists();
    }
    
    public BeltObject GetBeltObject(BeltObject.BeltObjectType prevType)
    {
		BeltObject o;
    	
    	if(prevType == BeltObject.BeltObjectType.Fruit)
    	{
			o = (Random.value > .5f) ? getRandomCat() : getRandomFruit();
    	}
    	else
    	{
			o = getRandomFruit();
    	}
        
        return o;
    }
    
    private BeltObject getRandomFruit()
    {
    	// An empty list fails here.
    	return Fruits[Random.Range(0, Fruits.Count)];
    }
    
    private BeltObject getRandomCat()
    {
		// The int overload of Random.Range excludes its upper bound, so indices run from 0 to
		// Count - 1.
		return Cats[Random.Range(0, Cats.Count)];
    }	
	
    public void StateChanged()
    {
        switch (GameManager.Instance.gameState)
        {
            case GameManager.GameState.MAINMENU:
            case GameManager.GameState.PLAYING:
                _catUnlocked = false;
                _unlock = null;
            	CreateQuickAccessLists();
                break;
            case GameManager.GameState.GAMEOVER:
                foreach(BeltObject b in BeltObjects)
                {
                    b.SaveData();
                }
                break;
        }
    }

    public void ResetAllObjectData()
    {
        foreach (BeltObject b in BeltObjects)
        {
            b.ResetData();
        }
    }

    private void CreateQuickAccessLists()
    {
		// Clearing the lists first lets each rebuild reflect the current Unlocked flags without
		// duplicates.
		Fruits.Clear();
		Cats.Clear();
		LockedCats.Clear();
		
        foreach(BeltObject b in BeltObjects)
        {
			switch(b.type)
			{
				case BeltObject.BeltObjectType.Fruit:
					Fruits.Add(b);
				break;
					
				case BeltObject.BeltObjectType.BasicCat:
					Cats.Add(b);
				break;
					
				case BeltObject.BeltObjectType.SpecialCat:
					if(b.Unlocked)
					{
						Cats.Add(b);
					}
					else
					{
						LockedCats.Add(b);
					}
				break;
			}
        
        }
    }

	public void CheckUnlocks()
	{
		if(GameManager.Instance.gameType == GameManager.GameType.ORIGINAL)
		{
			if(_catUnlocked) return;
		
			int toUnlock = -1;
			// Finds the first locked cat whose score threshold has been met; setting i to Count
			// ends the loop.
			for(int i= 0; i < LockedCats.Count; i++)
			{
				if(LockedCats[i].ScoreToUnlock <= GameManager.Instance.Score)
				{
					toUnlock = i;
					i = LockedCats.Count;
				}
			}
			
			if(toUnlock > -1)
			{
                if (GameManager.Instance.appType == GameManager.AppType.FREE)
                {
                    // In the free app, a cat that is not AvailableInFree stays locked and the
                    // unlock flag stays unset.
                    if (!LockedCats[toUnlock].AvailableInFree) return;
                }
				
				_catUnlocked = true;
				
				BeltObject cat = LockedCats[toUnlock]; 
				_unlock = cat;
				
				UnlockScreen.Instance.ObjectUnlocked(cat);
				cat.SetUnlocked();
				// The cat leaves LockedCats now but joins Cats only when the lists are rebuilt on
				// the next menu or play state.
				LockedCats.Remove(cat);
			}
		}
	}
}
