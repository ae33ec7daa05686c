/*
 * Places trail marks along a bungee's flight and keeps a marker at the point where the last shot
 * was released. BeginFlight destroys the previous marks and starts measuring from the marker's
 * position. LeaveTrailMark then spawns a mark once MathFunctions.WithinDistanceXY says the
 * position is beyond distWithinTrailMarks of the last one; otherwise it may rescale the newest
 * mark. SlingshotController calls SetPosition on release.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
[AddComponentMenu("BungeesRescue/Player/Last Shot Mark Controller")]
public class LastShotMarkController : MonoBehaviour
{
	public GameObject trailMarkPrefab;
	
	private GameObject trailMark;
	private ArrayList trailMarksList;
	private Vector3 lastTrailPosition;
	private float distWithinTrailMarks = 50.0f;
	
	//CACHING---------
	private Transform mTransform;
	//----------------
	
	public virtual void Start ()
	{
		//CACHING------
		mTransform = this.transform;
		//-------------
		
		Vector3 startPosition = mTransform.position;
		// Fixes the marker at z = 10; SetPosition keeps that depth, and SlingshotController copies
		// it onto the puller while dragging.
		startPosition.z = 10;
		mTransform.position = startPosition;
		
		trailMarksList = new ArrayList();
		trailMarksList.Clear();
	}
	
	public virtual void  BeginFlight ()
	{
		foreach (GameObject trailMark in trailMarksList)
		{
			UnityEngine.Object.Destroy(trailMark);
		}
		ClearTrailMarks();
		lastTrailPosition = mTransform.position;
	}
	
	public virtual bool ClearTrailMarks ()
	{
		// The list is emptied only if some Bungee-tagged object has a BungeeController; the result
		// is false in every case.
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		if (bungees.Length > 0)
		{
			BungeeController bungeeController;
			for (int i = 0; i < bungees.Length; i++)
			{
				bungeeController = (BungeeController) bungees[i].GetComponent(typeof(BungeeController));
				if (bungeeController)
				{
					trailMarksList.Clear();
				}
			}
		}
		return false;
	}
	
	public virtual void  LeaveTrailMark (Vector3 position, float scale)
	{
		if (!MathFunctions.WithinDistanceXY(lastTrailPosition, position, distWithinTrailMarks))
		{
			trailMark = (GameObject) UnityEngine.Object.Instantiate(trailMarkPrefab, position, Quaternion.identity);
			trailMarksList.Add(trailMark);
			lastTrailPosition = position;
		}
		else
		{
			// Inside the spacing, a scale other than 1 resizes only the newest mark on X and Y.
			if (scale != 1 && trailMark)
			{
				// trailMark is the field holding the latest mark; it is null (or destroyed) until
				// this flight places one.
				trailMark.transform.localScale = new Vector3(scale, scale, 1);
			}
		}
	}
	
	public virtual void  SetPosition (Vector3 lastShotPos)
	{
		Vector3 newPosition = lastShotPos;
		newPosition.z = mTransform.position.z;
		mTransform.position = newPosition;
	}
	
	public virtual void Main ()
	{
	}
}
