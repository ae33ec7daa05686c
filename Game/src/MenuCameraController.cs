/*
 * Caches the transform, the camera, the GameDirector and the three parallax cameras, each found by
 * scene-object name. Awake calls Start, so these lookups run in Awake and run again when Unity
 * calls Start itself. Every named object must exist in the scene, because GetComponent is called
 * on each result of the name lookup.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/Camera/Menu Camera Controller")]
public class MenuCameraController : MonoBehaviour
{
	// DATA
	public GameObject background;
	public GameObject clouds;
	public GameObject midground;
	
	// PRIVATE MEMBERS
	private Camera parallaxCameraBackground;
	private Camera parallaxCameraClouds;
	private Camera parallaxCameraMidground;
	
	private Transform mTransform;
	private Camera mCamera;
	private GameDirector gameDirector;
	void Awake(){Start();}
	
	// Use this for initialization
	public virtual void Start ()
	{
		mTransform = transform;
		mCamera = camera;
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		
		parallaxCameraBackground = (Camera) GameObject.Find("ParallaxCamera_Background").GetComponent(typeof(Camera));
		parallaxCameraClouds = (Camera) GameObject.Find("ParallaxCamera_Clouds").GetComponent(typeof(Camera));
		parallaxCameraMidground = (Camera) GameObject.Find("ParallaxCamera_Midground").GetComponent(typeof(Camera));
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	}
}
