using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the GameDirector object. Pages through the level's tutorial (StepList), then the in-game
/// tips, and pages through the help shown from the pause panel.
/// </summary>
[System.Serializable]
public class TutorialController : MonoBehaviour
{
	// The tutorial's pages, in order; empty on a level without a tutorial.
	public List<GameObject> StepList = new List<GameObject>();
	
	// Pages shown so far.
	public int Index;
	
	GameDirector gameDirector;
	GameObject help;
	int helpIndex;
	
	public virtual void Start()
	{
		gameDirector = (GameDirector)GetComponent(typeof(GameDirector));
		
		// A level with pages opens in tutorial mode; any other starts playing at once.
		gameDirector.ActivateTutorialMode(StepList.Count > 0);
	}
	
	public virtual void NextStep()
	{
		if (Index > 0)
			StepList[Index - 1].SetActiveRecursively(false);
		
		if (Index < StepList.Count)
		{
			StepList[Index].SetActiveRecursively(true);
			Index++;
		}
		else
		{
			// No page left: the tips begin.
			gameDirector.OnTip();
		}
	}
	
	// Hides the in-game tip of that name; once none of the three is left the level plays normally.
	public virtual void DeactivateStep(string stepName)
	{
		GameObject step = GameObject.Find(stepName);
		if (step)
			step.SetActiveRecursively(false);
		
		if (!GameObject.Find(GameUtils.BUNGEE_SELECTED) && !GameObject.Find(GameUtils.SLINGSHOT_DRAG) && !GameObject.Find(GameUtils.SHOT_BUNGEE))
			gameDirector.ActivateTutorialMode(false);
	}
	
	// The help pages are the children of HelpGUI; the first one shows alone.
	public virtual void InitializeHelp()
	{
		help = GameObject.Find("HelpGUI");
		helpIndex = 0;
		ShowHelpPage(helpIndex);
	}
	
	public virtual void NextHelp()
	{
		// Past the last page the help closes and the pause panel returns.
		if (ShowHelpPage(helpIndex + 1))
			helpIndex++;
		else
			gameDirector.ActivateHelpMode(false);
	}
	
	public virtual void PreviousHelp()
	{
		if (helpIndex > 0)
			ShowHelpPage(--helpIndex);
	}
	
	// Shows the page of that number alone; false when there is no such page.
	bool ShowHelpPage(int pageIndex)
	{
		bool found = false;
		int i = 0;
		foreach (Transform page in help.transform)
		{
			page.gameObject.SetActiveRecursively(i == pageIndex);
			found |= i == pageIndex;
			i++;
		}
		return found;
	}
}
