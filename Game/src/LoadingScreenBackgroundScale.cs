/*
 * Enlarges this object's local scale by 20 percent once, on Start.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/Loading Screen Background Scale")]
public class LoadingScreenBackgroundScale : MonoBehaviour
{
	public virtual void Start()
	{
		transform.localScale *= 1.2f;
	}
}
