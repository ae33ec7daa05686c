/*
 * Makes a target pull in the first flying bungee it finds within magneticRadius, tweening it onto
 * the target. The tween's end calls BungeeSnapped, which scores by colour match, parents the
 * bungee, disables same-coloured switches and can spawn a lock animation. snapping blocks further
 * captures, and snapped starts a timer in Update. After destroyTimerDelay seconds it breaks this
 * target's locks of its colour, releases the bungee to explode and deactivates the target.
 */
using System;
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Target Controller")]
[Serializable]
public class TargetController : MonoBehaviour
{
	private GameManager gameManager;
	
	public EColor targetColor = EColor.ePURPLE;
	public float magneticRadius = 30;
	public bool snapping;
	public bool snapped;
	public GameObject snappedBungee;
	public BungeeController snappedBungeeController;
	private bool readyToBeDestroyed;
	/// <summary>
	/// Resting point of a captured bungee relative to the target; the bungee's own z is kept.
	/// </summary>
	private Vector3 snapOffset = new Vector3(-4,10,0);
	private Vector3 snapRotation = new Vector3(0,0,8.5f);
	public bool bonusScore;
	private float destroyTimerController;
	/// <summary>
	/// Seconds between the snap finishing and the bungee's release.
	/// </summary>
	private float destroyTimerDelay = 3.0f;
	private GameObject snapSoundGameObject;
	private AudioSource snapAudioSource;
	
	
	public GameObject lockAnimationPrefab;
	private GameObject lockAnimationInstance;
	
	private Transform mTransform;
	private GameDirector gameDirector;
	private ParticlesPrefabs particlesPrefabs;

	public virtual void Start()
	{
		gameManager = GameManager.GetInstance();
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		this.gameObject.tag = "Target";
		this.gameObject.layer = LayerNames.Targets;
		
		snapping = false;
		snapped = false;
		bonusScore = false;
		mTransform = transform;

		// The scene needs an object named "GameDirector".
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));

		snapSoundGameObject = new GameObject("SnapSoundSource");
		snapAudioSource = (AudioSource)snapSoundGameObject.AddComponent(typeof(AudioSource));
		snapAudioSource.clip = gameDirector.soundBank.magnetSoundFX;
	}

	public virtual void Update()
	{	
		// The timer only advances in these states, so other states halt the countdown.
		if (gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING ||  gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
		{
			if (snapped)
			{
				destroyTimerController += UnityEngine.Time.deltaTime; 
				// With destroyTimerDelay at 3, about 180 frames at 60 fps pass before release.
				if (destroyTimerController >= destroyTimerDelay )
				{
					DeactivateLocks();
					snappedBungeeController.BungeeSnapEnd(true, GameUtils.EXPLODE_DELAY);
					// Unparented so the bungee no longer follows this target once it goes
					// inactive.
					snappedBungeeController.transform.parent = null;
					gameObject.active = false;
	            }
			}
			else
			{
				CheckSnapFlyingBungees();
			}
		}
	}

	public virtual void CheckSnapFlyingBungees()
	{		
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		if (bungees.Length > 0) 
		{
			
			foreach (GameObject bungee in bungees)
			{
				BungeeController bungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController));
				if( bungeeController.currentState == EBungeeState.eSTATE_FLYING)
				{
					// Once SnapBungee sets snapping, every later bungee in this loop fails the
					// check, so a target takes one bungee.
					if (MathFunctions.WithinDistanceXY(mTransform.position, bungeeController.transform.position, magneticRadius) && !snapping && !snapped)
						SnapBungee(bungee);
				}
			}
		}
	}

	public virtual void SnapBungee(GameObject bungee)
	{
        // Physics and collisions are switched off so they don't fight the tween.
        bungee.rigidbody.isKinematic = true;
		bungee.collider.enabled = false;
		
		snapping = true;
        TweenPosition tweenPosition = (TweenPosition) bungee.GetComponent(typeof (TweenPosition));
        
        tweenPosition.from = bungee.transform.position;
        tweenPosition.to = mTransform.position + snapOffset;
        // Only x and y move. For example, a target at (100,50,0) and a bungee at z -5 give a
        // destination of (96,60,-5).
        tweenPosition.to.z = bungee.transform.position.z;
        tweenPosition.eventReceiver = gameObject;
        // The tween sends BungeeSnapped to this target when it finishes.
        tweenPosition.callWhenFinished = "BungeeSnapped";
        tweenPosition.Play(true);
		
		snappedBungeeController = (BungeeController)bungee.GetComponent(typeof(BungeeController));
		// Leaving the flying state at once stops other targets from matching this bungee.
		snappedBungeeController.currentState = EBungeeState.eSTATE_SNAPPED;
	}
	
	public virtual void BungeeSnapped()
	{
		if (snappedBungeeController.bungeeColor == targetColor)
		{
			bonusScore = true;
			gameDirector.AddScore(GameUtils.TARGET_SCORE_SAME_COLOR);
			snappedBungeeController.ShowScore(GameUtils.TARGET_SCORE_SAME_COLOR);
		}
		else
		{
			// A mismatch clears the director's targetBonus. bonusScore is set only on a match.
			gameDirector.targetBonus = false;
			gameDirector.AddScore(GameUtils.TARGET_SCORE_DIFF_COLOR);
			snappedBungeeController.ShowScore(GameUtils.TARGET_SCORE_DIFF_COLOR);
		}
		
		
		GameObject snapMagneticEffect = snappedBungeeController.ShowSnapMagneticEffect();
		if (snapMagneticEffect)
			snapMagneticEffect.transform.parent = transform;
		
		snappedBungeeController.PlaySuccessAudio();
		snapAudioSource.Play(); 
		
		snappedBungeeController.transform.eulerAngles = snapRotation;
		// The rotation is fixed first, then parenting keeps the bungee attached to the target.
		snappedBungeeController.gameObject.transform.parent = transform;
		
		// Disables every same-coloured switch in the scene, not only nearby ones.
		DeactivateSwitchs();
		if (lockAnimationPrefab)
		{
			Vector3 position = transform.position;
			position += new Vector3(50,60,-200);
			
			gameDirector.audioController.PlayMusic(gameDirector.soundBank.candadoTipo1, 44100, false);
			lockAnimationInstance = (GameObject)Instantiate(lockAnimationPrefab, position, Quaternion.identity);
			
			((LockAnimationController)lockAnimationInstance.GetComponent(typeof(LockAnimationController))).reference = transform;
		}
		
		// Setting snapped last starts the countdown in Update, and the timer restarts from zero.
		snapped = true;
		destroyTimerController = 0;
		gameDirector.CheckLastTarget();
	}

	public void DeactivateSwitchs()
	{
		
        GameObject[] switches = GameObject.FindGameObjectsWithTag ("Switch");
		if (switches.Length > 0) 
		{
			foreach (GameObject switchBlock in switches)
			{
				SwitchBlockController switchBlockController = (SwitchBlockController)switchBlock.GetComponent(typeof(SwitchBlockController));
				if (switchBlockController)
				{
					if (switchBlockController.switchColor == targetColor)
					{
						switchBlockController.DeactivateSwitch();
					}
				}
			}
		}
		
	}
	
	public void DeactivateLocks()
	{
		
        GameObject[] locks = GameObject.FindGameObjectsWithTag ("Lock");
		if (locks.Length > 0) 
		{
			foreach (GameObject lockObject in locks)
			{
				LockController lockController = (LockController)lockObject.GetComponent(typeof(LockController));
				if (lockController)
				{
					// Only locks bound to this target and matching its colour break.
					if (lockController.target == gameObject && lockController.lockColor == targetColor)
					{
						lockController.BreakLock();				

						if (lockAnimationInstance)
						{
							lockAnimationInstance.SetActiveRecursively(false);
						}					
					}
				}
			}
		}
	}
}
