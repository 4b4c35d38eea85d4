/*
 * Panel that ShowSelf eases up to y -0.5 after a one-second delay and HideSelf drops back to y
 * -20; GameOverMenu fills its name and preview before showing it.
 */
using UnityEngine;
using JalleMex;

public class GameOverUnlockScreen : Singleton<GameOverUnlockScreen> {

	public TextMesh unlockName;
	public SpriteRenderer unlockPreview;

	void Start()
	{
		
	}
	
	public void HideSelf()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", -20f, "time", 1f, "easetype", iTween.EaseType.easeInBack));
	}
	
	public void ShowSelf()
	{
		iTween.MoveTo(gameObject, iTween.Hash("delay", 1f, "y", -0.5f, "time", 1f, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "OnCompleteShowSelf"));
	}
	
	private void OnCompleteShowSelf()
	{
		
	}

	void Update()
	{
		
	}
}
