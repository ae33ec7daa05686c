/*
 * Mirrors the GameDirector's bonus score into the UILabel on the same object every frame, starting
 * from zero.
 */
using UnityEngine;
using System;

[Serializable]
[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/GUI/GUI Bonus Score")]
public class GUIBonusScore : MonoBehaviour
{
	private int bonusScore;
	private GameDirector gameDirector;
	private UILabel label;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Needs a scene object named GameDirector that carries a GameDirector component, because
		// Update uses it every frame.
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		label = (UILabel) gameObject.GetComponent(typeof(UILabel));
		bonusScore = 0;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		bonusScore = gameDirector.GetBonusScore();
		label.text = bonusScore.ToString();
	}
}
