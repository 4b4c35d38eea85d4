/*
 * Shrinks this object while a touch on it is held and springs it back to full size on release,
 * raising onTouchUp only once that release animation ends. Start subscribes its handlers to the
 * global EasyTouch events and OnDestroy removes them, and each handler ignores touches whose
 * picked object is another one.
 */
using UnityEngine;

namespace JalleMex
{
	public class EasyTouchButton : MonoBehaviour 
	{
		public delegate void OnTouchUp();
		/// <summary>
		/// Fires after the scale-back animation completes, not at the instant the finger lifts.
		/// </summary>
		public event OnTouchUp onTouchUp;

		public float OnTouchScale = 0.95f;
		public float OnTouchTime = 0.3f;

		public iTween.EaseType OnTouchStartEase = iTween.EaseType.easeOutBack;
		public iTween.EaseType OnTouchStopEase = iTween.EaseType.easeOutBack;

		void Start () 
		{
			//- required to run the animation
			iTween.Init(gameObject);

			EasyTouch.On_TouchStart += HandleOn_TouchStart;
			EasyTouch.On_TouchUp += HandleOn_TouchUp;
		}

		void OnDestroy()
		{
			EasyTouch.On_TouchStart -= HandleOn_TouchStart;
			EasyTouch.On_TouchUp -= HandleOn_TouchUp;
		}

		void HandleOn_TouchUp (Gesture gesture)
		{
			if(gesture.pickObject == gameObject)
			{
				// iTween calls the "oncomplete" method on this object by name, so renaming
				// OnCompleteTouchUpAnim silently stops onTouchUp.
				iTween.ScaleTo(gameObject,
               	   iTween.Hash( "time", OnTouchTime, 
				                "x", 1.0f, 
				                "y", 1.0f,
                                "easetype", OnTouchStopEase,
                                "oncomplete", "OnCompleteTouchUpAnim"));
			}
		}

		void HandleOn_TouchStart (Gesture gesture)
		{
			if(gesture.pickObject == gameObject)
			{
				iTween.ScaleTo(gameObject,
               	   iTween.Hash( "time", OnTouchTime, 
				                "x", OnTouchScale, 
				                "y", OnTouchScale, 
                                "easetype", OnTouchStartEase));
			}
		}

		void OnCompleteTouchUpAnim()
		{
			if(onTouchUp != null)
				onTouchUp();
		}
	}
}
