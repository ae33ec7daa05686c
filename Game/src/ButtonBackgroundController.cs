/*
 * Chooses a level button's background once when it loads. The parent object's name is the level
 * ID, which is used to read that level's saved star count and unlock flag from PlayerPrefs.
 * Unlocked levels, or any level while the debug menu is on, get a star sprite and a clickable
 * parent. Locked levels get a lock sprite and a disabled parent collider.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
[AddComponentMenu("BungeesRescue/Logic/Button Background Controller")]
[System.Serializable]
public class ButtonBackgroundController : MonoBehaviour 
{
	UISprite sprite;
	
	public virtual void Awake()
	{
		string levelID = gameObject.transform.parent.name;
		// GetInt returns 0 for a missing key, so an unlocked level that was never scored shows the
		// zero-star background.
		int starsCount = PlayerPrefs.GetInt(levelID + "Stars");
		
		if (PlayerPrefs.HasKey("Level_"+levelID+"_Unblocked") || GameManager.GetInstance().debugMenu)
			ShowUnblockedBackground(starsCount);
		else
			ShowBlockedBackground();
		// Only this component is destroyed, not the button, so the choice is made once per load
		// and never refreshed.
		Destroy(this);
	}
	
	public virtual void ShowUnblockedBackground (int stars)
	{
		sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		
		// A saved count outside 0 to 3 matches no case, so the sprite name stays as it is while
		// the button is still made clickable.
		switch (stars)
		{
			case 0:
				sprite.spriteName = "Btn_stars_0";
			break;
			case 1:
				sprite.spriteName = "Btn_stars_1";
			break;
			case 2:
				sprite.spriteName = "Btn_stars_2";
			break;
			case 3:
				sprite.spriteName = "Btn_stars_3";
			break;
		}
		
		gameObject.transform.parent.collider.enabled = true;
	}
	
	public virtual void ShowBlockedBackground ()
	{
		sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
		sprite.spriteName = "Btn_Lock";
		
		gameObject.transform.parent.collider.enabled = false;
	}
}
