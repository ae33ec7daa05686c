using System;
using UnityEngine;

/// <summary>
/// A Water Trigger sets the controlled object up move with in the water
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("BungeesRescue/Logic/Triggers/Water Trigger")]
[Serializable]
public class WaterTrigger : MonoBehaviour
{
	/// <summary>
	/// Receivers are optional, so objects without an OnEnterWater handler are ignored.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other)
	{
		other.gameObject.SendMessage("OnEnterWater", SendMessageOptions.DontRequireReceiver);
	}
	
	public virtual void OnTriggerExit(Collider other)
	{
		other.gameObject.SendMessage("OnExitWater", SendMessageOptions.DontRequireReceiver);		
	}	
	
	public virtual void OnDrawGizmos()
	{
		// Translucent blue box shows the trigger volume in the editor.
		Gizmos.color = new Color(0.2f, 0.2f, 0.8f, 0.15f);
		Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);		
	}	
}
