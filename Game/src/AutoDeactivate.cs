/*
 * Counts lifeTime down by each frame's elapsed time and, once it reaches zero or less, deactivates
 * the object and its children; ForceDeactivation does so at once.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("BungeesRescue/Utility Scripts/Auto Deactivate")]
public class AutoDeactivate : MonoBehaviour
{
	public float lifeTime = 3.0f;
	
	public virtual void Update ()
	{
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 0)
		{
			this.gameObject.SetActiveRecursively(false);
		}
	}
	
	public virtual void  ForceDeactivation ()
	{
		this.gameObject.SetActiveRecursively(false);
	}
	
	public virtual void Main ()
	{
	}
}
