/*
 * Keeps the main camera and three parallax cameras in step inside the Unity editor, even outside
 * play mode. Each Update pins the camera's y position to 88 plus the amount its orthographic size
 * exceeds 300. It then finds each parallax camera by scene-object name and copies the main
 * camera's orthographic size to it.
 */
using UnityEngine;
using System;

[Serializable]
[ExecuteInEditMode]
public class EditorCameraController : MonoBehaviour
{
	public Camera parallaxCameraBackground;
	public Camera parallaxCameraClouds;
	public Camera parallaxCameraMidground;
	
	public void Update()
	{
		if (Application.isEditor)
		{
			// Example: size 350 gives a zoomFactor of 50, so y becomes 138, and size 300 keeps y
			// at 88.
			float zoomFactor = camera.orthographicSize - 300;
			
			if (transform.position.y != 88 + zoomFactor)
			{
				float y = 88 + zoomFactor;
				Vector3 newPosition = transform.position;
				newPosition.y = y;
				transform.position = newPosition;
			}
			
			parallaxCameraBackground = (Camera) GameObject.Find("ParallaxCamera_Background").GetComponent(typeof(Camera));
			
			if (parallaxCameraBackground) 
				parallaxCameraBackground.orthographicSize = camera.orthographicSize;
			
			parallaxCameraClouds = (Camera) GameObject.Find("ParallaxCamera_Clouds").GetComponent(typeof(Camera));
			
			if (parallaxCameraClouds) 
				parallaxCameraClouds.orthographicSize = camera.orthographicSize;
			
			parallaxCameraMidground = (Camera) GameObject.Find("ParallaxCamera_Midground").GetComponent(typeof(Camera));
			
			if (parallaxCameraMidground) 
				parallaxCameraMidground.orthographicSize = camera.orthographicSize;
		}
	}
}
