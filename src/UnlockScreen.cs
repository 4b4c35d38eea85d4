/*
 * Singleton banner for unlocks: it starts hidden at y 14, and each unlock sets its preview sprite
 * and caption, slides it down to y 12, then back up after a 1.5 second pause.
 */
using UnityEngine;
using JalleMex;

public class UnlockScreen : Singleton<UnlockScreen>
{
	public SpriteRenderer Preview;
	public TextMesh UnlockedText;
	
	// Use this for initialization
	void Start ()
	{
		iTween.Init (gameObject);
		// A time of zero snaps it straight to the hidden height.
		iTween.MoveTo (gameObject, iTween.Hash ("y", 14f, "time", 0f));
	}
	
	void Update ()
	{
			
	}
	
	
	public void ObjectUnlocked (BeltObject obj)
	{
		Preview.sprite = obj.GetNormalSprite ();
		UnlockedText.text = "Unlocked " + obj.Name;
		ShowUnlockScreen ();
	}
	
	public void UpgradeUnlocked (ObjectUnlock unlock)
	{
		Preview.sprite = unlock.sprite;
		switch (unlock.type) {
		case ObjectUnlock.UnlockType.Cigar:
			UnlockedText.text = "Unlocked Cigar";
			break;
		case ObjectUnlock.UnlockType.Hat:
			UnlockedText.text = "Unlocked Hat";
			break;
		// Other unlock types keep the previous caption.
		default:
			break;
		}
		ShowUnlockScreen ();
	}
	
	public void ShowUnlockScreen ()
	{
		// iTween calls OnCompleteShowSpeedUp by name when the slide down ends.
		iTween.MoveTo (gameObject, iTween.Hash ("time", 0.6f, "y", 12f, "oncomplete", "OnCompleteShowSpeedUp", "easetype", iTween.EaseType.easeOutQuad));
	}
	
	void OnCompleteShowSpeedUp ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("delay", 1.5f, "y", 14f, "time", 0.6f, "easetype", iTween.EaseType.easeOutQuad));
	}
}
