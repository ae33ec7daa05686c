/*
 * Tags the object as a lock and, once BreakLock is called, counts down before breaking it. When
 * the countdown ends, Update plays a sound, spawns an explosion effect at the lock, hides its
 * renderer and disables itself. The GameObject and its colliders are left as they are.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Lock Controller")]
[System.Serializable]
public class LockController : MonoBehaviour
{
	public EColor lockColor = EColor.ePURPLE;
	public GameObject target;
	
	GameDirector gameDirector;
	
	float destructionTimer;
	bool readyToBeDestroyed;
	
	Transform mTransform;
	Renderer mRenderer;
	
	ParticlesPrefabs particlesPrefabs;

	public virtual void Start ()
	{
		gameObject.tag = "Lock";
		
		mTransform = transform;
		mRenderer = renderer;
		
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		readyToBeDestroyed = false;
		
		gameDirector = GameObject.Find("GameDirector").GetComponent(typeof(GameDirector)) as GameDirector;
		
	}

	/// <summary>
	/// Nothing happens until BreakLock has armed the timer.
	/// </summary>
	public virtual void Update()
	{
		if(readyToBeDestroyed)
		{
			destructionTimer -= Time.deltaTime;
			if(destructionTimer <= 0)
			{
				gameDirector.audioController.PlayMusic(gameDirector.soundBank.candadoTipo2, 0ul, false);
				particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_EXPLODE01_EXPLOSION, mTransform.position, Quaternion.identity);
				mRenderer.enabled = false;
				// Disabling the component stops Update, so the sound and explosion happen only
				// once.
				enabled = false;
			}
		}
	}
	
	public virtual void BreakLock()
	{
		readyToBeDestroyed = true;
		// The wait lasts one second longer than the shared explode delay. Calling BreakLock again
		// restarts the countdown.
		destructionTimer = GameUtils.EXPLODE_DELAY + 1.0f;
	}
}
