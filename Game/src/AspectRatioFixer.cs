/*
 * Sets the attached camera's orthographic size once on Awake by dividing the 3:2 reference ratio
 * by the screen's width-to-height ratio.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/Aspect Ratio Fixer")]
public class AspectRatioFixer : MonoBehaviour
{
	// UTILITY
	[NonSerialized]
	public static float ORIGINAL_ASPECT_RATIO = 3.0f / 2.0f;
	
	public virtual void Awake()
	{
		float width = Screen.width;
		float height = Screen.height;
		float deviceAspectRatio = width / height;
		// Example: a 16:9 screen gives 1.5 / 1.778 ≈ 0.84, and a 3:2 screen gives exactly 1.
		float newOrthographicSize = ORIGINAL_ASPECT_RATIO / deviceAspectRatio;
		
		camera.orthographicSize = newOrthographicSize;
	}
}
