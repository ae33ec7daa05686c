/*
 * Shifts the queue of waiting bungees toward the slingshot after a shot and picks the next idle
 * one to load. Awake gathers every active object tagged "Bungee", and both methods walk that
 * array, skipping destroyed entries.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BungeesRescue/Bungees/Bungee Manager")]
public class BungeesManager : MonoBehaviour {

	public GameObject[] bungeesInQueue;		// All bungees - sorted
	public float distanceBetweenBungees;	// Distance between bungees inside the slingshot
	
	/*
	 * 	MonoBehaviour Methods
	 */
	
	void Awake () {
		bungeesInQueue = GameObject.FindGameObjectsWithTag("Bungee");
	}
	
	/// <summary>
	/// Default spacing; a value set on the component in the scene replaces it.
	/// </summary>
	public BungeesManager(){
		distanceBetweenBungees = 32;
	}
	
	void Update () {
		
	}
	
	/*
	 *  Bungees Methods
	 */
	public void SortBungeesInQueue (GameObject bungeeShot) {
		foreach (GameObject b in bungeesInQueue) {
			if (b)
			{
				Vector3 bungeeShotPosition = ( (BungeeController)bungeeShot.GetComponent(typeof(BungeeController))).originalPosition;
				// Only bungees left of the shot one's slot move; with spacing 32 and the shot slot
				// at x = -32, a bungee at -64 slides to -32 over half a second. Its
				// originalPosition is updated so that Restart returns it to the new slot.
				if (b.transform.position.x < bungeeShotPosition.x){
					// Calculate new destination
					Vector3 newPosition = b.transform.position + new Vector3(distanceBetweenBungees, 0, 0);
					
					// Create a TweenPosition Hashtable with new position
				    Hashtable tweenProperties = iTween.Hash(
						"position", newPosition,
						"time", 0.5f,
						"easetype", "linear"
				    );
					
					// Animate calling iTween.MoveTo with params
					iTween.MoveTo(b, tweenProperties);
					
					// Save new bungee original position
					((BungeeController)b.GetComponent(typeof(BungeeController))).originalPosition = newPosition;
				}
			}
		}
	}
	
	public GameObject GetLastBungeeInQueue () {
		GameObject lastBungee = null;
		float xPosition = Mathf.Infinity;
		
		foreach (GameObject b in bungeesInQueue) {
			if (b){
				BungeeController bungeeController = (BungeeController)b.GetComponent(typeof(BungeeController));
				
				// Finds the idle bungee with the smallest x, or null if none is idle.
				if (bungeeController.currentState == EBungeeState.eSTATE_IDLE)
					if (b.transform.position.x < xPosition){
						lastBungee = b;
						xPosition = b.transform.position.x;
					}
			}
		}
		
		return lastBungee;
	}
}
