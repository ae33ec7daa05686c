/*
 * On Start, shows the saved high score for the worldID and levelID set on this component, read
 * from the GameDirector, in the attached label.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("BungeesRescue/Logic/Level High Score")]
[System.Serializable]
public class LevelHighScore : MonoBehaviour
{
	public int worldID = 0;
	public int levelID = 0;
	
	UILabel label;
	GameDirector gameDirector;
	
	public virtual void Start()
	{
		gameDirector = GameObject.Find("GameDirector").GetComponent(typeof(GameDirector)) as GameDirector;
		
		label = gameObject.GetComponent(typeof(UILabel)) as UILabel;
		label.text = "Score: " + gameDirector.GetLevelHighscore(worldID, levelID);
	}
}
