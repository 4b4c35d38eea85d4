/*
 * Spinning saw that ends the game on a cat: each frame it turns its blade, and a belt block with a
 * basic or special cat entering its trigger gets sawn, bloodies the blade and sets game over;
 * StateChanged restores the clean blade on PLAYING.
 */
using UnityEngine;
using JalleMex;

public class Zaag : MonoBehaviour
{
	public Sprite BladeNormal;
	public Sprite BladeBlood;
	public SpriteRenderer Blade;
	
	// Use this for initialization
	void Start ()
	{
			
	}
	
	void Update ()
	{
		Transform bladeTransform = Blade.gameObject.transform;
		bladeTransform.Rotate (Vector3.forward, - 15f);
		// Both rotations are read after Rotate, so the Slerp changes nothing and the spin stays 15
		// degrees per frame.
		Quaternion from = Blade.gameObject.transform.rotation;
		Quaternion to = bladeTransform.rotation;
		Blade.gameObject.transform.rotation = Quaternion.Slerp (from, to, Time.deltaTime);
	}
	
	public void StateChanged ()
	{
		switch (GameManager.Instance.gameState) {
		case GameManager.GameState.PLAYING:
			Blade.sprite = BladeNormal;
			break;
		default:
			break;
		}
		
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		BeltBlock block = other.GetComponent<BeltBlock> ();
		if (block != null && block.beltObject != null) {
			switch (block.beltObject.type) {
			case BeltObject.BeltObjectType.BasicCat:
				Blade.sprite = BladeBlood;
				block.beltObject.Saw (block);
				GameManager.Instance.gameState = GameManager.GameState.GAMEOVER;
				break;
			case BeltObject.BeltObjectType.SpecialCat:
				Blade.sprite = BladeBlood;
				block.beltObject.Saw (block);
				GameManager.Instance.gameState = GameManager.GameState.GAMEOVER;
				break;
			default:
				break;
			}
		}
	}
}
