/*
 * Pops a max-speed badge: Start collapses it to zero scale at once, Show grows it to full size
 * over 0.6 s, and the completion callback shrinks it back to zero after a 0.5 s pause.
 */
using UnityEngine;
using JalleMex;

public class MaxSpeed : Singleton<MaxSpeed> {
	
	void Start()
	{
		iTween.Init(gameObject);
		
		iTween.ScaleTo(gameObject, iTween.Hash ("x", 0f, "y", 0f, "z", 0f, "time", 0f));
	}
	
	public void Show()
	{
		iTween.ScaleTo(gameObject, iTween.Hash ("time", 0.6f, "x", 1f, "y", 1f, "z", 1f, "oncomplete", "OnCompleteShowSpeedUp", "easetype", iTween.EaseType.easeOutBack));
	}
	
	private void OnCompleteShowSpeedUp()
	{
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", .5f, "time", 0.6f, "x", 0, "y", 0, "z", 0, "oncomplete", "OnCompleteHideSpeedUp", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInBack));
	}
}
