/*
 * Drives the launcher through a state machine that Update dispatches on: idle becomes loaded once
 * LoadBungee supplies a bungee, OnFingerBegan starts a drag, and InputReleased either cancels a
 * short pull or fires. During a drag the pointer position gives a pull direction and length that
 * move the puller, rotate the launcher and lay out the prediction marks. Firing tweens the puller
 * back; when that tween ends, BungeeWasReleased launches the bungee and hands it to the camera and
 * the bungee queue, and the post-shot state rotates the launcher back before returning to idle.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("BungeesRescue/Slingshot/Slingshot Controller")]
[RequireComponent(typeof(BoxCollider))]
public class SlingshotController : MonoBehaviour
{
	private GameManager gameManager;
	/// <summary>
	/// Set by Start, HandleIdle, OnFingerBegan, InputReleased, ReleaseSlingshot, BungeeWasReleased
	/// and HandlePostShot; Update reads it once per frame.
	/// </summary>
	public ESlingshotState currentState = ESlingshotState.eSTATE_IDLE;
	public GameObject tArrow;
	public GameObject loadedBungee;
	/// <summary>
	/// Keeps the released bungee after loadedBungee is cleared, so BungeeWasReleased can still pass
	/// it to the camera.
	/// </summary>
	public GameObject lastBungeeShot;
	public Transform originPositionLocator;
	public Transform loadedBungeeLocator;
	
	/// <summary>
	/// Not cleared on release: BungeeWasReleased shoots through it after loadedBungee is already
	/// null.
	/// </summary>
	public BungeeController loadedBungeeController;
	
	public GameObject slingshotPuller;
	public TweenPosition slingshotPullerTweenPos;
	
	public Vector3 originalRotation;
	
	public tk2dSprite blueLine;
	
	public float slingshotLenght;
	/// <summary>
	/// slingshotLenght is this value capped at maxSlingshotLenght; the uncapped value alone decides
	/// whether a release fires.
	/// </summary>
	public float desiredSlingshotLenght;
	public float maxSlingshotLenght = 100.0f;
	public float minSlingshotLength = 50.0f;
	
	/// <summary>
	/// magnitude = min(magnitudeAdjustmentFactor × slingshotLenght, maxMagnitude); with the default
	/// values the shortest firing pull, 50, gives 500, so every fired shot is capped at 400.
	/// </summary>
	public float magnitude;
	public float desiredMagnitude;
	public float maxMagnitude = 400.0f;
	public float magnitudeAdjustmentFactor = 10.0f;
	
	public Vector3 shotDirection = Vector3.zero;
	public Vector2 lastKnownScreenPosition = Vector2.zero;
	/// <summary>
	/// Last pointer position seen in HandleDrag, with z set to the bungee's; BungeeWasReleased
	/// computes the final shot from it rather than from the puller.
	/// </summary>
	public Vector3 lastKnownWorldPosition = Vector3.zero;
	
	//PARABOLA PREDICTION
	public GameObject predictionMarkPrefab;
	public GameObject[] parabolaPrediction;
	/// <summary>
	/// Number of prediction marks; mark i is sampled at t = i × 0.1, so 11 marks cover t from 0 to
	/// 1.0.
	/// </summary>
	private int stepsCount = 11;
	private float stepDistance;
	
	/// <summary>
	/// SphereCollider radius of the loaded bungee, read in LoadBungee and used for the drag term in
	/// DrawParabolaPrediction.
	/// </summary>
	private float loadedBungeeRadius;
	
	public GameObject lastShotMark;
	public LastShotMarkController lastShotMarkController;
	
	//CACHING---------------
	private Transform mTransform;
	private Collider mCollider;
	private GameDirector gameDirector;
	private CameraController cameraController;
	private InputManager inputManager;
	//----------------------
	
	
	public static float MIN_DISTANCE_PULLER = 15;
	
	public virtual void Start ()
	{
		gameManager = GameManager.GetInstance();
		
		// Tag and layer are forced in code, overriding whatever the Inspector holds.
		this.gameObject.tag = "Slingshot";
		this.gameObject.layer = LayerMask.NameToLayer("Slingshot");
		
		//CACHING-----------------
		mTransform = this.transform;
		mCollider = this.collider;
		// GameObject.Find returns null for a missing name, so the scene must contain GameDirector,
		// a main camera and any named fallback objects used below, or these lines throw.
		gameDirector = (GameDirector) GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		cameraController = (CameraController) Camera.main.GetComponent(typeof(CameraController));
		inputManager = InputManager.GetInstance();
		//------------------------
		
		currentState = ESlingshotState.eSTATE_IDLE;
		loadedBungee = null;
		lastBungeeShot = null;
		
		// Inspector references take priority; lookup by object name is only the fallback.
		if (!loadedBungeeLocator)
		{
			loadedBungeeLocator = GameObject.Find("BungeeToBeShotLocator").transform;
		}
		
		if (!slingshotPuller)
		{
			slingshotPuller = GameObject.Find("Launcher_base_puller");
		}
		// The puller must carry a TweenPosition; ResetSlingshotPuller and OnFingerBegan use it.
		slingshotPullerTweenPos = (TweenPosition) slingshotPuller.GetComponent(typeof(TweenPosition));
		
		if (!originPositionLocator)
		{
			originPositionLocator = GameObject.Find("OriginPositionLocator").transform;
		}
		
		originalRotation = mTransform.eulerAngles;
		
		mCollider.isTrigger = true;
		mCollider.enabled = false; /*The collider is enabled/disabled throughout the game depending if it's needed or not*/
		
		// When lastShotMark comes from the Inspector, lastShotMarkController is not looked up
		// here, so it must be assigned there too; HandleDrag reads it without a check.
		if (!lastShotMark)
		{
			lastShotMark = GameObject.Find("LastShotMark");
			lastShotMarkController = (LastShotMarkController) lastShotMark.GetComponent(typeof(LastShotMarkController));
		}
		
		blueLine.gameObject.active = true;
		tArrow.SetActiveRecursively(false);
		
		// Marks are built once and hidden; HandleDrag shows them only while the pull reaches
		// minSlingshotLength.
		CreateParabolaPrediction();
		DisableParabolaPrediction();
	}
	
	public virtual void Update ()
	{
		// Only one handler runs per frame; HandleLoaded is empty, so the loaded state waits for
		// OnFingerBegan.
		ESlingshotState state = currentState;
		if (state == ESlingshotState.eSTATE_IDLE)
		{
			HandleIdle();
		}
		else
		{
			if (state == ESlingshotState.eSTATE_LOADED)
			{
				HandleLoaded();
			}
			else
			{
				if (state == ESlingshotState.eSTATE_DRAG)
				{
					HandleDrag();
				}
				else
				{
					if (state == ESlingshotState.eSTATE_SHOT)
					{
						HandleShot();
					}
					else
					{
						if (state == ESlingshotState.eSTATE_POST_SHOT)
						{
							HandlePostShot();
						}
					}
				}
			}
		}
	}
	
	public virtual void  HandleIdle ()
	{
		// LoadBungee sets loadedBungee before its tween finishes, so arming and showing tArrow can
		// happen while the bungee is still moving.
		if (loadedBungee)
		{
			currentState = ESlingshotState.eSTATE_LOADED;
			tArrow.SetActiveRecursively(true);
		}
	}
	
	public virtual void  HandleLoaded ()
	{
	}
	
	public virtual void  HandleDrag ()
	{
		Vector3 slingshotVector;
		float slingshotAngle;
		
		lastKnownScreenPosition = inputManager.GetScreenPosition();
		lastKnownWorldPosition = inputManager.GetWorldPosition();
		lastKnownWorldPosition.z = loadedBungee.transform.position.z;
		
		// Points from the pointer to the origin, opposite the pull: origin (0,0) and pointer
		// (-60,-80) give (60,80), length 100.
		shotDirection = originPositionLocator.position - lastKnownWorldPosition;
		shotDirection.z = 0;
		
		//SlingshotLenght needs to be updated
		desiredSlingshotLenght = shotDirection.magnitude;
		// A pull of 130 keeps desired 130 but caps slingshotLenght at 100 with the default
		// maximum.
		slingshotLenght = Mathf.Min(desiredSlingshotLenght, maxSlingshotLenght);
		
		// Bands by uncapped length with defaults: 50 and up moves the puller, rotates and shows
		// the prediction; 30 to 50 moves and rotates; 10 to 30 only rotates; below 10 nothing
		// moves.
		if (desiredSlingshotLenght >= minSlingshotLength)
		{
			// Pull the slingshot belt back
			shotDirection.Normalize();
			
			if (desiredSlingshotLenght > maxSlingshotLenght)
			{
				// The puller sits behind the origin along the pull, never farther than
				// maxSlingshotLenght.
				slingshotPuller.transform.position = originPositionLocator.position - maxSlingshotLenght * shotDirection;
			}
			else
			{
				slingshotPuller.transform.position = originPositionLocator.position - desiredSlingshotLenght * shotDirection;
			}
			//Keep the puller at the depth of the last shot mark
			Vector3 pullerPosition = slingshotPuller.transform.position;
			pullerPosition.z = lastShotMarkController.gameObject.transform.position.z;
			slingshotPuller.transform.position = pullerPosition;
			
			// Rotate the bungee so it is facing the other way
			slingshotVector = originPositionLocator.position - lastKnownWorldPosition;
			// Vector2.Angle is unsigned (0 to 180), so the sign comes from the pointer's height:
			// below the origin the vector points up and the angle stays positive.
			slingshotAngle = Vector2.Angle(Vector2.right, slingshotVector);
			if (lastKnownWorldPosition.y <= originPositionLocator.position.y)
			{
				mTransform.eulerAngles = new Vector3(0, 0, slingshotAngle);
			}
			else
			{
				mTransform.eulerAngles = new Vector3(0, 0, -slingshotAngle);
			}
			
			//Magnitude is updated here because it shows the prediction line
			desiredMagnitude = magnitudeAdjustmentFactor * slingshotLenght;
			magnitude = Mathf.Min(desiredMagnitude, maxMagnitude);
			
			shotDirection.Normalize();
			
			EnableParabolaPrediction();
			// Same velocity formula as BungeeWasReleased, so the marks show the shot that a
			// release would fire.
			DrawParabolaPrediction(slingshotLenght, shotDirection * magnitude);
		}
		else
		{
			// If the length is somewhat (but not very) short, then need to update
			// slingshot puller and direction
			if (desiredSlingshotLenght >= 10)
			{
				if (desiredSlingshotLenght >= 30) //10-30 does not move the puller
				{
					// Pull the slingshot belt back
					shotDirection.Normalize();
					
					if (desiredSlingshotLenght > maxSlingshotLenght)
					{
						slingshotPuller.transform.position = originPositionLocator.position - maxSlingshotLenght * shotDirection;
					}
					else
					{
						slingshotPuller.transform.position = originPositionLocator.position - desiredSlingshotLenght * shotDirection;
					}
				}
				// Rotate the bungee so it is facing the other way
				slingshotVector = originPositionLocator.position - lastKnownWorldPosition;
				slingshotAngle = Vector2.Angle(Vector2.right, slingshotVector);
				if (lastKnownWorldPosition.y <= originPositionLocator.position.y)
				{
					mTransform.eulerAngles = new Vector3(0, 0, slingshotAngle);
				}
				else
				{
					mTransform.eulerAngles = new Vector3(0, 0, -slingshotAngle);
				}
			}
			
			// Short pulls hide the prediction, matching InputReleased, which cancels them.
			DisableParabolaPrediction();
		}
		
		// Runs in every band, so the line follows even pulls too short to fire.
		SetLineScale();
	}
	
	public virtual void  SetLineScale ()
	{
		// Scale x = (slingshotLenght − 25) × 23 / MIN_DISTANCE_PULLER: length 100 gives 75 × 23 /
		// 15 = 115, length 40 gives 23, and lengths under 25 give a negative value.
		float slingshotLineDistFactor = slingshotLenght - 25;
		float slingshotLineScale = slingshotLineDistFactor * 23 / MIN_DISTANCE_PULLER;
		Vector3 lineScale = blueLine.scale;
		lineScale.x = slingshotLineScale;
		blueLine.scale = lineScale;
	}
	
	public virtual void  HandleShot ()
	{
		// While the puller tweens back, length is measured from the puller, so the line shrinks
		// with it.
		shotDirection = originPositionLocator.position - slingshotPuller.transform.position;
		shotDirection.z = 0;
		
		//SlingshotLenght needs to be updated
		desiredSlingshotLenght = shotDirection.magnitude;
		slingshotLenght = Mathf.Min(desiredSlingshotLenght, maxSlingshotLenght);
		
		SetLineScale();
	}
	
	public virtual void  HandlePostShot ()
	{
		// Starts a one-second rotation back to the angles saved in Start and returns to idle at
		// once without waiting for it.
		iTween.RotateTo(this.gameObject, originalRotation, 1.0f);
		currentState = ESlingshotState.eSTATE_IDLE;
	}

	/*Will call ResetSlingshotPuller with an argument to be received by BungeeWasReleased() at the end of the tween*/
	public virtual void ReleaseSlingshot()
	{
		if (lastShotMarkController)
		{
			// The marker goes where the puller was at release, but at the marker's own depth.
			Vector3 lastShotPos = slingshotPuller.transform.position;
			
			lastShotPos.z = lastShotMarkController.gameObject.transform.position.z;
			
			lastShotMarkController.SetPosition(lastShotPos);
		}
		ResetSlingshotPuller("BungeeWasReleased");
		// Detached so it no longer follows the slingshot; clearing loadedBungee keeps HandleIdle
		// from rearming until LoadBungee runs again.
		loadedBungee.transform.parent = null;
		lastBungeeShot = loadedBungee;
		loadedBungee = null;
		// In the shot state HandleShot keeps resizing the line until the tween's callback moves
		// on.
		currentState = ESlingshotState.eSTATE_SHOT;
		
		//Deactivate Shot Tail tutorial
		if (gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
			gameDirector.tutorialController.DeactivateStep(GameUtils.SHOT_BUNGEE);
	}
	
	public virtual void ResetSlingshotPuller(string callWhenFinished)
	{
		slingshotPullerTweenPos.method = UITweener.Method.Linear;
		slingshotPullerTweenPos.duration = 0.1f;
		// Tweens from the current local position to the tween's existing to value over 0.1 s, then
		// sends callWhenFinished to this object.
		slingshotPullerTweenPos.from = slingshotPuller.transform.localPosition;
		slingshotPullerTweenPos.eventReceiver = this.gameObject;
		slingshotPullerTweenPos.callWhenFinished = callWhenFinished;
		slingshotPullerTweenPos.Play(true);
	}
	
	public virtual void BungeeWasReleased()
	{
		// Recompute final direction and magnitude
		shotDirection = originPositionLocator.position - lastKnownWorldPosition;
		shotDirection.z = 0;
		desiredSlingshotLenght = shotDirection.magnitude;
		slingshotLenght = Mathf.Min(desiredSlingshotLenght, maxSlingshotLenght);
		desiredMagnitude = magnitudeAdjustmentFactor * slingshotLenght;
		magnitude = Mathf.Min(desiredMagnitude, maxMagnitude);
		
		shotDirection.Normalize();
		
		// Launches from loadedBungeeLocator with velocity shotDirection × magnitude.
		loadedBungeeController.Shoot(loadedBungeeLocator.position, shotDirection * magnitude);
		cameraController.SetFlightState( lastBungeeShot);
		((BungeesManager)gameDirector.GetComponent(typeof(BungeesManager))).SortBungeesInQueue(loadedBungeeController.gameObject);
		
		// Next frame HandlePostShot rotates the launcher back and returns to idle.
		currentState = ESlingshotState.eSTATE_POST_SHOT;
	}
	
	//PARABOLA PREDICTION
	public virtual void  CreateParabolaPrediction ()
	{
		stepDistance = 0;
		
		parabolaPrediction = new GameObject[stepsCount];
		for(int i = 0; i < parabolaPrediction.Length; i++)
		{
			Vector3 markPosition = mTransform.position;
			// Marks start 10 units deeper than the slingshot; drawing later changes only x and y,
			// so this depth stays.
			markPosition.z = markPosition.z + 10;
			parabolaPrediction[i] = (GameObject) UnityEngine.Object.Instantiate(predictionMarkPrefab, markPosition, Quaternion.identity);
			tk2dSprite parabolaSprite = (tk2dSprite)parabolaPrediction[i].GetComponent(typeof(tk2dSprite));
			// Sizes shrink along the arc: 0.08 × (11 − i), from 0.88 for the first mark to 0.08
			// for the last.
			parabolaSprite.scale = 0.08f * (stepsCount - i) * Vector3.one;
		}
	}
	
	public virtual void  DestroyParabolaPrediction ()
	{
		if (parabolaPrediction != null)
		{
			for(int i = 0; i < parabolaPrediction.Length; i++)
			{
				UnityEngine.Object.Destroy(parabolaPrediction[i]);
			}
			// Once null, Enable and Disable skip the marks.
			parabolaPrediction = null;
		}
	}
	
	public virtual void  EnableParabolaPrediction ()
	{
		if (parabolaPrediction != null)
		{
			for(int i = 0; i < parabolaPrediction.Length; i++)
			{
				parabolaPrediction[i].SetActiveRecursively(true);
			}
		}
	}
	
	public virtual void  DisableParabolaPrediction ()
	{
		if (parabolaPrediction != null)
		{
			for(int i = 0; i < parabolaPrediction.Length; i++)
			{
				parabolaPrediction[i].SetActiveRecursively(false);
			}
		}
	}
	
	public virtual void  DrawParabolaPrediction (float length, Vector3 direction)
	{
		float posX;
		float posY;
		int i;
		
		float transformX = loadedBungeeController.transform.position.x;
		float transformY = loadedBungeeController.transform.position.y;
		float rigidbodyFof = loadedBungeeController.rigidbody.drag; //Drag OnFly Factor
		float gravityNof; //Gravity No Factor
		
		// In water, except for an orange bungee, gravity's sign is flipped, so with the usual
		// downward gravity the predicted arc bends upward.
		if (loadedBungeeController.isInWater && loadedBungeeController.bungeeColor != EColor.eORANGE)
		{
			gravityNof = -Physics.gravity.y;
		}
		else
		{
			gravityNof = Physics.gravity.y;
		}
		
		// ofMass = drag × π × radius × 3; drag 0.5 and radius 20 give about 94.2.
		float ofMass = rigidbodyFof * Mathf.PI * loadedBungeeRadius * 3; /*Force*/
		
		float xofMass = ofMass; /*Friction Force, the drag on X and Y are equal*/
		
		// The drag term opposes the launch direction on each axis; Mathf.Sign returns 1 for 0, so
		// a zero component is still pushed negative.
		float signofX = Mathf.Sign(direction.x);
		float signofY = Mathf.Sign(direction.y);
		
		for(i = 0; i < parabolaPrediction.Length; i++)
		{
			// Time t = i × 0.1; each mark lies at start + v·t − sign·ofMass·t², plus ½·g·t² on y
			// only.
			stepDistance = i * 0.1f;
			
			//Position X
			posX = transformX + direction.x * stepDistance + -signofX * xofMass * stepDistance * stepDistance;
			
			//Position Y
			posY = transformY + direction.y * stepDistance + 0.5f * gravityNof * stepDistance * stepDistance + -signofY * xofMass * stepDistance * stepDistance;
			
			// x and y are written separately, keeping the z set in CreateParabolaPrediction.
			Vector3 markPosition = parabolaPrediction[i].transform.position;
			markPosition.x = posX;
			parabolaPrediction[i].transform.position = markPosition;
			
			markPosition = parabolaPrediction[i].transform.position;
			markPosition.y = posY;
			parabolaPrediction[i].transform.position = markPosition;
		}
	}
	
	public virtual void  SetBungeesTags ( bool active )
	{
		GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee");
		if (bungees.Length > 0)
		{
			BungeeController bungeeController;
			for(int i = 0; i < bungees.Length; i++)
			{
				bungeeController = (BungeeController) bungees[i].GetComponent(typeof(BungeeController));
				// Only idle bungees get their tag toggled; a Bungee-tagged object without a
				// BungeeController throws here.
				if (bungeeController.currentState == EBungeeState.eSTATE_IDLE)
				{
					bungeeController.bungeeTag.enabled = active;
				}
			}
		}
	}
	
	public virtual void  LoadBungee ( GameObject newLoadedBungee )
	{
		TweenPosition tweenPosition = null;
		TweenRotation tweenRotation = null;
		BungeeController bungeeController;
		
		// A bungee already loaded is sent back: its position tween plays in reverse and ends by
		// sending BungeeWasUnloaded to it, while its rotation tweens to zero over 0.5 s.
		if (loadedBungee)
		{
			bungeeController = (BungeeController) loadedBungee.GetComponent(typeof(BungeeController));
			tweenPosition = (TweenPosition) loadedBungee.GetComponent(typeof(TweenPosition));
			tweenPosition.eventReceiver = loadedBungee;
			tweenPosition.callWhenFinished = "BungeeWasUnloaded";
			tweenPosition.Play(false);
			
			tweenRotation = (TweenRotation) loadedBungee.GetComponent(typeof(TweenRotation));
			// TweenRotation is added on first use and reused afterwards.
			if (!tweenRotation)
			{
				tweenRotation = (TweenRotation) loadedBungee.AddComponent(typeof(TweenRotation));
			}
			tweenRotation.duration = 0.5f;
			tweenRotation.from = loadedBungee.transform.rotation.eulerAngles; 
			tweenRotation.to = Quaternion.identity.eulerAngles;
			tweenRotation.Play(true);
			bungeeController.transform.parent = null;
			bungeeController.currentState = EBungeeState.eSTATE_UNLOADING;
			
			// Its tag shows again only while the camera is in the selection state.
			if (cameraController.currentState == ECameraState.eSTATE_SELECTION)
			{
				bungeeController.bungeeTag.enabled = true;
			}
			else
			{
				bungeeController.bungeeTag.enabled = false;
			}
			// Re-enables the collider that the loading step below turns off.
			bungeeController.collider.enabled = true;
		}
		
		loadedBungee = newLoadedBungee;
		loadedBungeeController = (BungeeController) loadedBungee.GetComponent(typeof(BungeeController));
		// While sitting in the slingshot the new bungee shows no tag and has its collider off.
		loadedBungeeController.bungeeTag.enabled = false;
		
		SphereCollider bungeeCollider = (SphereCollider) loadedBungeeController.GetComponent(typeof(SphereCollider));
		// Requires a SphereCollider; its radius feeds the drag term of the prediction.
		loadedBungeeRadius = bungeeCollider.radius;
		
		loadedBungee.collider.enabled = false;
		
		tweenPosition = (TweenPosition) loadedBungee.GetComponent(typeof(TweenPosition));
		tweenPosition.duration = 0.5f;
		// Because from holds the bungee's original spot, a later reverse play in LoadBungee
		// returns it there.
		tweenPosition.from = loadedBungee.transform.position;
		tweenPosition.to = loadedBungeeLocator.position;
		tweenPosition.eventReceiver = loadedBungee;
		tweenPosition.callWhenFinished = "BungeeWasLoaded";
		tweenPosition.Play(true);
	}
	
	public virtual void  EnableSlingshotCollider ()
	{
		mCollider.enabled = true;
	}
	
	public virtual void  DisableSlingshotCollider ()
	{
		mCollider.enabled = false;
	}
	
	public virtual void  InputReleased ()
	{
		if (currentState == ESlingshotState.eSTATE_DRAG)
		{
			// The uncapped length decides: with defaults a pull of 50 or more fires, while a
			// shorter one tweens the puller back with an empty callback name, cancels the shot and
			// goes to post-shot.
			if (desiredSlingshotLenght >= minSlingshotLength)
			{
				ReleaseSlingshot(); //Called when dragging length was enough
			}
			else
			{
				ResetSlingshotPuller(string.Empty);
				loadedBungeeController.CancelShoot();
				currentState = ESlingshotState.eSTATE_POST_SHOT;
			}
		}
	}
	
	public virtual void  OnFingerBegan ()
	{
		if (currentState == ESlingshotState.eSTATE_LOADED)
		{
			// Drag starts only from the loaded state and only while the camera is auto-moving or
			// being dragged; touches at other times are ignored.
			if (cameraController.currentState == ECameraState.eSTATE_AUTO_MOVE || cameraController.currentState == ECameraState.eSTATE_DRAG)
			{
				slingshotPullerTweenPos.Reset();
				loadedBungeeController.BeginDrag();
				currentState = ESlingshotState.eSTATE_DRAG;
				tArrow.SetActiveRecursively(false);
				
				//Deactivate Shot Tutorial
				if (gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
					gameDirector.tutorialController.DeactivateStep(GameUtils.SLINGSHOT_DRAG);
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
