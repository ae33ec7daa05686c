/*
 * A floating score label. Awake sets up the tween and switches it and AutoDeactivate off, so
 * nothing moves yet. ShowScore sets the text, plays the tween and enables AutoDeactivate. The
 * tween calls ScoreWasShowed on this object when it finishes.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Logic/Score")]
[System.Serializable]
public class Score : MonoBehaviour
{
	UILabel label;
	
	TweenPosition tweenPosition;
	AutoDeactivate autoDeactivate;
	
	public virtual void Awake () 
	{
		label = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		
		tweenPosition = gameObject.GetComponent(typeof(TweenPosition)) as TweenPosition;
		tweenPosition.method = UITweener.Method.EaseOut;
		// This is the integer overload of Random.Range, so the target height is a whole number
		// from 50 to 74. It is picked once in Awake and reused for every ShowScore.
		tweenPosition.to.y = Random.Range (50, 75);
		tweenPosition.eventReceiver = this.gameObject;
		tweenPosition.callWhenFinished = "ScoreWasShowed";
		// Kept off until ShowScore plays it, so the label does not move as soon as it is created.
		tweenPosition.enabled = false;
		
		autoDeactivate = gameObject.GetComponent(typeof(AutoDeactivate)) as AutoDeactivate;
		autoDeactivate.enabled = false;
	}
	
	public virtual void ShowScore (int score)
	{
		label.enabled = true;
		label.text = score.ToString();
		
		tweenPosition.Play(true);
		autoDeactivate.enabled = true;
	}
}
