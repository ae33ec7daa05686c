using UnityEngine;

/// <summary>
/// Ice block that breaks on a hard hit and floats while isInWater is set.
/// </summary>
[System.Serializable]
[AddComponentMenu("BungeesRescue/Blocks/Ice Block Controller")]
[RequireComponent(typeof(Rigidbody))]
public class IceBlockController : MonoBehaviour
{
	// Game Manager.
	GameManager gameManager;
	
	// Is block currently on Water?
	public bool isInWater;
	
	// How much hit it can take before break.
	public float hitResistance = 100.0f;
	
	// How fragile is this block.
	public float fragility = GameUtils.ICEBLOCK_FRAGILITY;
	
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
		this.gameObject.tag = "Ice";
		
		// Find components
		mTransform = transform;
		// Adds a Rigidbody when none is attached, so the floating force and drag changes always
		// have a body to act on.
		if (!rigidbody)
			mRigidbody = this.gameObject.AddComponent(typeof(Rigidbody)) as Rigidbody;
		else mRigidbody = rigidbody;
		
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		
		// Create the AudioSource object for the broken sound.
		brokenSoundGameObject = new GameObject("BrokenSoundSource");
		// Each block owns its own sound object, separate from the block, so the sound plays on
		// after the block is deactivated.
		brokenAudioSource = (AudioSource)brokenSoundGameObject.AddComponent(typeof(AudioSource));
		brokenAudioSource.clip = gameDirector.soundBank.crashGlassSoundFX;
	}
	
	// Called every physics step, if the MonoBehaviour is enabled.
	public void FixedUpdate()
	{
		if (gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || 
			gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
		{
			if (isInWater)
			{
				// Gravity is off in the water, so pushing with its opposite lifts the block to the
				// surface; leaving the water turns gravity on again, so the block floats there.
				mRigidbody.AddForce(-Physics.gravity, ForceMode.Force);
			}
		}
	}
	
	// Event that happens when this block is broken.
	public void Broke()
	{
		gameDirector.AddScore(GameUtils.ICEBLOCK_SCORE);
		
		brokenAudioSource.Play();
	    particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_ICE, mTransform.position, Quaternion.identity);
		
		scorePanelInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_SCORE_PANEL, mTransform.position, Quaternion.identity);
		((Score)scorePanelInstance.GetComponentInChildren(typeof(Score))).ShowScore(GameUtils.ICEBLOCK_SCORE);
		
		// Deactivates the block instead of destroying it; the score panel and the sound object
		// stay apart from it.
		this.gameObject.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// A hit from a tagged Bungee never breaks the ice, however fast it is.
	/// </summary>
	public void OnCollisionEnter(Collision collision) 
	{
		// Do not crush Ice between Bungees
		if (!collision.gameObject.CompareTag("Bungee"))
		{
			// Check how much has bounced.
			if (collision.relativeVelocity.magnitude > hitResistance)
			{
				Broke();
			}
		}
		
	}
	
	public void OnEnterWater()
	{
		isInWater = true;
	    mRigidbody.useGravity = false;
		// Enter and exit add and remove the same 0.35, so the drag stays balanced only if every
		// enter is matched by one exit.
		mRigidbody.drag = mRigidbody.drag + 0.35f;
	}
	
	public void OnExitWater()
	{
		isInWater = false;
		mRigidbody.useGravity = true;
		mRigidbody.drag = mRigidbody.drag - 0.35f;
	}
}
