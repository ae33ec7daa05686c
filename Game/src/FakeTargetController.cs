/*
 * Pulls the first flying bungee that comes within magneticRadius onto this target, holds it, then
 * releases it and switches the target off. While the game is playing or showing tips, Update scans
 * every bungee each frame until one is caught. SnapBungee turns off the bungee's physics and
 * tweens it to the target, and the tween calls BungeeSnapped when it arrives. Once it has been
 * held for destroyTimerDelay seconds, the target hides itself, tells the bungee its snap has
 * ended, detaches it and deactivates.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Target Controller")]
[System.Serializable]
public class FakeTargetController : MonoBehaviour
{
	GameManager gameManager;
	
	/// <summary>
	/// Compared with the distance in x and y only, so depth differences never block a snap.
	/// </summary>
	public float magneticRadius = 30.0f;
	
	public bool snapping = false;
	public bool snapped = false;
	public GameObject snappedBungee = null;
	public BungeeController snappedBungeeController = null;
	
	/// <summary>
	/// Counts the seconds since BungeeSnapped and is reset there, so the hold time starts when the
	/// tween lands, not when the snap begins.
	/// </summary>
	float destroyTimerController = 0;
	float destroyTimerDelay = 2.0f;
	
	Transform mTransform;
	
	GameDirector gameDirector;
	
	
	ParticlesPrefabs particlesPrefabs;

	public virtual void Start ()
	{
		gameManager = GameManager.GetInstance();
		
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		gameObject.tag = "Target";
		gameObject.layer = LayerNames.Targets;
		
		snapping = false;
		snapped = false;
		
		mTransform = transform;
		
		gameDirector = GameObject.Find("GameDirector").GetComponent(typeof(GameDirector)) as GameDirector;
		
	}
	
	public virtual void Update()
	{
		if(gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
		{
			if (snapped)
			{
				destroyTimerController += Time.deltaTime;

				// At 30 frames per second, about 60 frames pass before the 2 second delay runs
				// out.
				if (destroyTimerController >= destroyTimerDelay)
				{
					if(rigidbody)
						rigidbody.Sleep();
					if(collider)
						collider.enabled = false;
					renderer.enabled = false;
					
					snappedBungeeController.BungeeSnapEnd(true, GameUtils.EXPLODE_DELAY);
					
					// Unparenting stops the bungee from following this target's transform before
					// the target deactivates.
					snappedBungeeController.transform.parent = null;
					
					gameObject.active = false;
				}
			}
			else
				CheckSnapFlyingBungees ();
		}
	}
	
	public virtual void CheckSnapFlyingBungees ()
	{
		// Runs each frame until a bungee is caught, so its cost grows with the number of tagged
		// bungees.
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		
		if (bungees.Length > 0)
		{
			BungeeController bungeeController;
			foreach (GameObject bungee in bungees)
			{
				bungeeController = (BungeeController) bungee.GetComponent(typeof(BungeeController));
				
				if (bungeeController.currentState == EBungeeState.eSTATE_FLYING)
				{
					// SnapBungee sets snapping straight away, so later bungees in the same loop
					// fail this test and only one bungee is ever taken.
					if (MathFunctions.WithinDistanceXY (mTransform.position, bungeeController.transform.position, magneticRadius) && !snapping && !snapped)
						SnapBungee(bungee);
				}
			}
		}
	}
	
	public virtual void SnapBungee(GameObject bungee)
	{
		// With the bungee kinematic and its collider off, the tween moves it without physics or
		// collisions interfering.
		bungee.rigidbody.isKinematic = true;
		bungee.collider.enabled = false;
						
		snapping = true;
		
		TweenPosition tweenPosition = bungee.GetComponent(typeof(TweenPosition)) as TweenPosition;
				
		tweenPosition.from = bungee.transform.position;
		tweenPosition.to = mTransform.position;
		// Keeps the bungee at its own depth so that only x and y move toward the target.
		tweenPosition.to.z = bungee.transform.position.z;
		
		tweenPosition.eventReceiver = this.gameObject;
		// The tween calls this method on the target by name when it finishes, which starts the
		// hold timer.
		tweenPosition.callWhenFinished = "BungeeSnapped";
		
		tweenPosition.Play(true);
		
		snappedBungeeController = bungee.GetComponent(typeof(BungeeController)) as BungeeController;
		// Marking the bungee as snapped takes it out of the flying state, so no other target's
		// scan can grab it.
		snappedBungeeController.currentState = EBungeeState.eSTATE_SNAPPED;
	}
	
	public virtual void BungeeSnapped()
	{
		snappedBungeeController.gameObject.transform.parent = mTransform;
		snapped = true;
		
		destroyTimerController = 0;
	}
}
