/*
 * Caches this object's collider in Start and flips its enabled state on each ToggleButton call, so
 * Start must run first.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Menu/Toggle Button Collider")]
[System.Serializable]
public class ToggleButtonCollider : MonoBehaviour {

	private Collider mCollider;
	
	public virtual void Start() {
		this.mCollider = this.collider;
	}
	
	public virtual void ToggleButton() {
		this.mCollider.enabled = !this.mCollider.enabled;
	}
}
