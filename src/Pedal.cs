/*
 * Swings the pedal with a z punch rotation on each SwingPedal call, first stopping any running
 * tween and restoring the start rotation so repeated swings don't drift.
 */
using UnityEngine;
using System.Collections;

public class Pedal : MonoBehaviour {
	
	private Quaternion _startRotation;

	void Start()
	{
		iTween.Init(gameObject);
		
		_startRotation = transform.localRotation;
	}
	
	public void SwingPedal()
	{
		iTween.Stop(gameObject);
		transform.localRotation = _startRotation;
		
		StartCoroutine(AnimatePedal());
	}
	
	private IEnumerator AnimatePedal()
	{
		// The short wait puts the punch after the current frame, once the stop and reset have
		// taken effect.
		yield return new WaitForSeconds(0.001f);
		iTween.PunchRotation(gameObject, iTween.Hash("z", 100f, "time", 0.75f));

	}
}
