/*
 * On Start, copies the world and level IDs and the star count for the current level from the
 * GameDirector. It then broadcasts ShowStars with that count to this object and its children, for
 * example to StarController components.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Level Stars")]
[System.Serializable]
public class LevelCurrentStars : MonoBehaviour {
	
	GameDirector gameDirector;
	
	public string worldID = string.Empty;
	public string levelID = string.Empty;
	
	public int starsCount;
	
	public virtual void Start()
	{
		gameDirector = GameObject.Find("GameDirector").GetComponent(typeof(GameDirector)) as GameDirector;
		
		worldID = gameDirector.worldID;
		levelID = gameDirector.levelID;
		
		starsCount = gameDirector.GetLevelStars();
		
		transform.BroadcastMessage("ShowStars", starsCount);
	}
		
}
