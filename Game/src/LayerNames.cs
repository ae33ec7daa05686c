/*
 * Caches each layer's numeric index in static fields, which read 0 until Init runs and -1 for a
 * name the project's layer settings lack; SetLayerRecursively gives one layer to an object and
 * every descendant.
 */
using System;
using UnityEngine;

[Serializable]
public class LayerNames : MonoBehaviour
{
	public static int Default;
	public static int TransparentFX;
	public static int IgnoreRaycast;
	public static int Water;
	public static int Bungees;
	public static int Slingshot;
	public static int Props;
	public static int Parallax;
	public static int Targets;
	public static int Stones;
	public static int NGUI;
	
	public static void  Init ()
	{
		Default = LayerMask.NameToLayer("Default");
		TransparentFX = LayerMask.NameToLayer("TransparentFX");
		IgnoreRaycast = LayerMask.NameToLayer("Ignore Raycast");
		Water = LayerMask.NameToLayer("Water");
		Bungees = LayerMask.NameToLayer("Bungees");
		Slingshot = LayerMask.NameToLayer("Slingshot");
		Props = LayerMask.NameToLayer("Props");
		Parallax = LayerMask.NameToLayer("Parallax");
		Targets = LayerMask.NameToLayer("Targets");
		Stones = LayerMask.NameToLayer("Stones");
		NGUI = LayerMask.NameToLayer("NGUI");
	}
	
	public static void  SetLayerRecursively ( GameObject @object , int newLayer  )
	{
		@object.layer = newLayer;
		// Recursion is depth-first over child Transforms, so children nested at any depth are
		// changed too.
		foreach (Transform child in @object.transform)
		{
			LayerNames.SetLayerRecursively(child.gameObject, newLayer);
		}
	}
	
	public virtual void Main ()
	{
	}
}
