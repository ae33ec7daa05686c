/*
 * On Start, clears the scene through GameUtils and immediately loads the MainMenu scene; Init and
 * Update have empty bodies.
 */
using UnityEngine;
using System;

[Serializable]
[AddComponentMenu("BungeesRescue/GUI/Splash Screen Controller")]
public class SplashScreenController : MonoBehaviour
{
	private TweenColor tweenColor;
	
	public virtual void Start()
	{
		Init();
		Load();
	}
	
	public virtual void Init()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Load()
	{
		GameUtils.CleanScene();
		Application.LoadLevel("MainMenu");
	}
}
