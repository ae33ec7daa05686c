using UnityEngine;
using System.Collections;

/// <summary>
/// Wood block that breaks on a hard hit, or after burning for burningMaxTime, and passes its fire
/// to wood it touches.
/// </summary>
[System.Serializable]
[AddComponentMenu("BungeesRescue/Blocks/Wood Block Controller")]
public class WoodBlockController : MonoBehaviour
{
	// Game Manager.
	GameManager gameManager;
	
	// How much hit it can take before break.
	public float hitResistance = 250.0f;
	
	// How fragile is this block.
	public float fragility = GameUtils.WOODBLOCK_FRAGILITY;
	
	//"FIRE" state block
	public bool isBurning = false;	// flag that manages if I'm burning...
	/// <summary>
	/// With the default 2 seconds, a block set on fire breaks after about 2 seconds of game time
	/// spent playing or on tips.
	/// </summary>
	private float burningMaxTime = 2f;	// set the maximum amount of time burning
	private float burningControlTimer = 0;	// contol the maximum amount of time burning
	
	GameObject fireParticlesInstance;
	GameObject scorePanelInstance;
	
	GameObject brokenSoundGameObject;
	AudioSource brokenAudioSource;
	
	// Components
	Transform mTransform;
	Rigidbody mRigidbody;
	GameDirector gameDirector;
	ParticlesPrefabs particlesPrefabs;
	
	// Use this for initialization.
	public void Start () 
	{
		// Assign components.
		gameManager = GameManager.GetInstance();
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		// Configure object.
		this.gameObject.tag = "Wood";
		
		// Set up states
		isBurning = false;
		burningControlTimer = 0;
		
		// Find components
		mTransform = transform;
		mRigidbody = rigidbody;
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		
		// Create the AudioSource object for the broken sound.
		brokenSoundGameObject = new GameObject("BrokenSoundSource");
		brokenAudioSource = (AudioSource)brokenSoundGameObject.AddComponent(typeof(AudioSource));
		brokenAudioSource.clip = gameDirector.soundBank.crashWoodSoundFX;
	}
	
	// Called every physics step, if the MonoBehaviour is enabled.
	public void FixedUpdate()
	{
		if (gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || 
			gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
		{
			if (isBurning)
			{
				// The timer runs only in the playing and tips states, so time in other states does
				// not bring the break closer.
				burningControlTimer += Time.deltaTime;
				if (burningControlTimer >= burningMaxTime)
				{
					Broke();
				}
			}
		}
	}
	
	// Event that happens when this block is broken.
	public void Broke()
	{
		// Score, sound and particles come before deactivation because they use this block's
		// position and its sound object.
		gameDirector.AddScore(GameUtils.WOODBLOCK_SCORE);

		brokenAudioSource.Play();
	    particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_WOOD, mTransform.position, Quaternion.identity);
		
		scorePanelInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_SCORE_PANEL, mTransform.position, Quaternion.identity);
		((Score)scorePanelInstance.GetComponentInChildren(typeof(Score))).ShowScore(GameUtils.WOODBLOCK_SCORE);
		
		// Deactivate fire particles.
		if (fireParticlesInstance)
		{
			// Call deactivation on Auto Destruct.
			AutoDeactivate autoDeactivate = (AutoDeactivate)fireParticlesInstance.GetComponent(typeof(AutoDeactivate));
			// The fire effect can lack AutoDeactivate; it is still turned off directly below.
			if (autoDeactivate)
				autoDeactivate.ForceDeactivation();
			fireParticlesInstance.SetActiveRecursively(false);
		}
		
		// After deactivation FixedUpdate no longer runs, so Broke is not called again by the burn
		// timer.
		this.gameObject.active = false;
	}
	
	// Allow the wood block to break on the next frame
	public IEnumerator BrokeOnNextFrame() 
	{
	    // Waits one frame so the break happens outside the caller's current step.
	    yield return null;
		this.Broke();
	}
	
	// Add attributes to set this block on fire.
	public void SetFire()
	{
		// Setting fire only while not burning keeps the block to one fire effect.
		if (!isBurning)
		{
			// Set the burning flag to true.
			isBurning = true;
			
			// Add a fire particle effect.
			fireParticlesInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_FIRE, mTransform.position, Quaternion.identity);
			// The fire becomes a child of the block so it moves with it; moving it 10 units down
			// in z keeps it in front of the block for the camera.
			fireParticlesInstance.transform.parent = mTransform;
			fireParticlesInstance.transform.position = new Vector3(fireParticlesInstance.transform.position.x, fireParticlesInstance.transform.position.y, fireParticlesInstance.transform.position.z + GameUtils.PARTICLES_OFFSET_Z);
		}
	}
	
	public void OnCollisionEnter(Collision collision) 
	{
		// Do not crush wood between Bungees
		if (!collision.gameObject.CompareTag("Bungee"))
		{
			// Check how much has bounced.
			if (collision.relativeVelocity.magnitude > hitResistance)
			{
				Broke();
				// The return skips fire spreading, since this block has just been deactivated.
				return;
			}
		}
		
		// If the collision is with another wood block
		if ((collision.collider.tag == "Wood")
		    && (isBurning))
		{
			// Force the fire on the other wood block.
			WoodBlockController woodBlock = (WoodBlockController)collision.collider.GetComponent(typeof(WoodBlockController));
			// The other block is taken to have a WoodBlockController whenever it is tagged Wood.
			if (!woodBlock.isBurning)
				woodBlock.SetFire();
		}
	}
	
	/// <summary>
	/// Spreading fire on contact as well as on first hit also lights blocks that were already
	/// touching when this one caught fire.
	/// </summary>
	public void OnCollisionStay(Collision collision) 
	{
		// If the collision is with another wood block
		if ((collision.collider.tag == "Wood")
		    && (isBurning))
		{
			// Force the fire on the other wood block.
			WoodBlockController woodBlock = (WoodBlockController)collision.collider.GetComponent(typeof(WoodBlockController));
			if (!woodBlock.isBurning)
				woodBlock.SetFire();
		}
	}
}
