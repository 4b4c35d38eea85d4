/*
 * Shows a speed-up badge that starts at zero scale, grows to full size while rotating in from 180
 * degrees on z, then shrinks away after 0.25 s with another rotation. Showing is true from Show
 * until the grow tween finishes, not through the shrink.
 */
using UnityEngine;
using JalleMex;

public class SpeedUp : Singleton<SpeedUp> {
	
	private bool _showing = false;
	public bool Showing {
		get {return _showing;}
	}
	
	void Start()
	{
		iTween.Init(gameObject);
		
		iTween.ScaleTo(gameObject, iTween.Hash ("x", 0f, "y", 0f, "z", 0f, "time", 0f));
	}
	
	public void Show()
	{
		_showing = true;
		
		gameObject.transform.rotation = Quaternion.identity;
		
		iTween.ScaleTo(gameObject, iTween.Hash ("time", 0.6f, "x", 1f, "y", 1f, "z", 1f, "oncomplete", "OnCompleteShowSpeedUp", "easetype", iTween.EaseType.easeOutBack));
		iTween.RotateFrom(gameObject, iTween.Hash ("time", .4f, "delay", .2f, "z", 180f));
	}
	
	private void OnCompleteShowSpeedUp()
	{
		iTween.ScaleTo(gameObject, iTween.Hash ("delay", .25f, "time", 0.6f, "x", 0, "y", 0, "z", 0, "oncomplete", "OnCompleteHideSpeedUp", "oncompletetarget", gameObject, "easetype", iTween.EaseType.easeInBack));
		
		
		iTween.RotateFrom(gameObject, new Vector3(0f,0f,180f), .6f);
		
		_showing = false;
	}
}
