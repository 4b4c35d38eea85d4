/*
 * Toggles SoundManager on touch and each frame picks the on or off sprite from SoundEnabled, so
 * the icon also follows the delayed flag load at startup and changes made elsewhere.
 */
using UnityEngine;
using JalleMex;

public class ToggleAudioButton : MonoBehaviour {
	
	public Sprite SoundOnSprite;
	public Sprite SoundOffSprite;
	
	private SpriteRenderer spriteRenderer;
	private EasyTouchButton btn;

	void Start () {
		
		spriteRenderer = GetComponent<SpriteRenderer>();
		btn = GetComponent<EasyTouchButton>();
		
		btn.onTouchUp += OnTouch_Button;
	}
	
	private void OnTouch_Button()
	{
		SoundManager.Instance.ToggleSound();
	}
	
	void Update()
	{
		if (SoundManager.Instance.SoundEnabled)
		{
			spriteRenderer.sprite = SoundOnSprite;
		}
		else
		{
			spriteRenderer.sprite = SoundOffSprite;
		}
	}
}
