/*
 * Shows this star as filled or empty depending on how many stars were earned, or hides it.
 * ShowStars is reached by the broadcast from LevelCurrentStars.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
[AddComponentMenu("BungeesRescue/Logic/Star Controller")]
[System.Serializable]
public class StarController : MonoBehaviour
{
	public int starID;
	
	UISprite sprite;
	
	public virtual void ShowStars(int starNum)
	{
		sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sprite.enabled = true;
		// With starNum 2, a star whose starID is 2 or less gets Star01, and a star with starID 3
		// gets Star02.
		if(starID <= starNum)
			sprite.spriteName = "Star01";
		else
			sprite.spriteName = "Star02";
	}
	
	public virtual void HideStars()
	{
		sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sprite.enabled = false;
	}
}
