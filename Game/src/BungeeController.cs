using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
[AddComponentMenu("BungeesRescue/Bungees/Bungee Controller")]
public class BungeeController : MonoBehaviour {

	
	private GameManager gameManager;
	
	public EColor bungeeColor = EColor.ePURPLE;						// The bungee's color

	public MeshRenderer bungeeTag;									// Tag to display the bungee's color

	public EBungeeState currentState = EBungeeState.eSTATE_IDLE;	// Player's bungee current state
	
	public float hitPower;											// Power to reduce wood's fragility
	public bool isColliding;										// Is bungee colliding with anything?
	public bool isInWater;											// Is bungee inside the water?.
	private bool wasInWater;										// Was bungee inside water?
	
	private bool firstTimeInWater = true;							// First time the bungee is inside water
	private bool firstHit = true;									// Only the first hit damages a wood block
	
	public Vector3 originalPosition = Vector3.zero;					// Initial Position
	public Quaternion originalRotation = Quaternion.identity;		// Initial Rotation
	
	private Vector3 lastFrameVelocity;								// Velocity during the last frame.
	
	
	// Green Bungee
	public bool createdExplosion;					// If it's enabled the bungee will create an Explosion (Just once, though)
	public float explosionRadius = 500;				// It affects bungees and blocks
	public float explosionPower = 100f;
	
	// Blue Bungee
	public bool addedVelocity;						// If it's enabled the bungee will add velocity forwards @velocityForce
	public float velocityForce = 1000f;
	
	// Yellow Bungee
	public bool freezedPosition;					// If it's enabled the bungee won't be affected by physics, and your position will be freeze until you press it again in order to continue its trajectory
	public Vector3 previousVelocity = Vector3.zero;

	private bool couldExplode;
	
	private float staticBungeeTimer;
	private float explodeTimer;
	private float explodeDelay;
	
	private GameObject scorePanelInstance;
	private GameObject snapMagneticParticlesInstance;
	
	public AudioClip dragSound;
	public AudioClip helloSound;
	public AudioClip releaseSound;
	public AudioClip successSound;
	
	AudioSource audioSource;
	
	public float minSqrVelocityThreshold = 0.5f;
	public float minSqrAngularVelocityThreshold = 0.5f;
	float minHitVelocity = 200;
	
	public GameObject lastShotMark;
	public LastShotMarkController lastShotMarkController;
	
	private LevelAttributes levelAttributes;
	
	private Transform mTransform;
	private Rigidbody mRigidbody;
	
	private Collider mCollider;
	private Component[] mRenderers;
	
	private Animation mAnimation;
	
	private SlingshotController slingshotController;
	private GameDirector gameDirector;
	private CameraController cameraController;
	
	private ParticlesPrefabs particlesPrefabs;
	
	
	private bool resumed;
	
	/// <summary>
	/// Caches scene lookups and component references, records the spawn pose, then calls Restart so
	/// the bungee begins kinematic and idle in the queue.
	/// </summary>
	void Start () {
		gameManager = GameManager.GetInstance();
		particlesPrefabs = ParticlesPrefabs.GetInstance();
		
		gameObject.tag = "Bungee";
		gameObject.layer = LayerMask.NameToLayer("Bungees");
		
		levelAttributes = LevelAttributes.GetInstance();
		
		mTransform = transform;
		
		// Transform, rigidbody and collider are cached once; every later physics call goes through
		// these fields.
		mRigidbody = rigidbody;
		
		mCollider = collider;
		mRenderers = gameObject.GetComponentsInChildren(typeof(Renderer));
		
		mAnimation = (Animation)gameObject.GetComponentInChildren(typeof(Animation));

		slingshotController = (SlingshotController)GameObject.Find("Launcher").GetComponent(typeof(SlingshotController));
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		cameraController =(CameraController)Camera.main.GetComponent(typeof(CameraController));
		
		// The audio source is added at runtime, so each bungee plays its own clips without
		// stopping another's.
		audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		
		// Initial values
		originalPosition = mTransform.position;
		originalRotation = mTransform.rotation;
	
		bungeeTag = (MeshRenderer) mTransform.FindChild("tag").GetComponent(typeof(MeshRenderer));
		bungeeTag.enabled = false;
		
		if (!lastShotMark){
			lastShotMark = GameObject.Find("LastShotMark");
			lastShotMarkController = (LastShotMarkController)lastShotMark.GetComponent(typeof(LastShotMarkController));
		}
		
		// Only a yellow bungee clears the shared switch; if it were left set, its first
		// FreezePosition call would just clear the flag and do nothing.
		if (bungeeColor == EColor.eYELLOW)
			gameManager.switchYellowBungee = false;
		
		Restart();	
	}
	
	/// <summary>
	/// Puts the bungee back at its stored pose as an idle, kinematic body. Rotation stays free only
	/// about Z and position is locked on Z, which keeps the flight on the 2D plane.
	/// </summary>
	public void Restart () {
		// Wake rigid body and enable collider.
	 
		mRigidbody.WakeUp();
		
		mCollider.enabled = true;
		
		enabled = true;
		
		// Setup position
		mTransform.position = originalPosition;
		mTransform.rotation = originalRotation;
		mRigidbody.isKinematic = true;
		
		mRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezePositionZ;
		
		currentState = EBungeeState.eSTATE_IDLE;
		
		isColliding = false;
		isInWater = false;
	}
	
	/// <summary>
	/// The velocity is saved before the state handler runs, so collision callbacks later in the
	/// step can still read the speed from before impact.
	/// </summary>
	void FixedUpdate() {
		// Store last frame velocity.
		lastFrameVelocity = mRigidbody.velocity;
		
		switch (currentState) {
			case EBungeeState.eSTATE_IDLE:
				HandleIdle();
				break;
			case EBungeeState.eSTATE_LOADED:
				HandleLoaded();
				break;
			case EBungeeState.eSTATE_UNLOADING:
				HandleUnloading();
				break;
			case EBungeeState.eSTATE_DRAG:
				HandleDrag();
				break;
			case EBungeeState.eSTATE_FLYING:
				HandleFlying();
				break;
			case EBungeeState.eSTATE_SNAPPED:
				HandleSnapped();
				break;
			case EBungeeState.eSTATE_DEAD:
				HandleDead();
				break;
		}
		
		// If it passes through water, set water physics
		if (bungeeColor != EColor.eORANGE)
			if (isInWater)
				mRigidbody.AddForce( -2*Physics.gravity, ForceMode.Acceleration );
	}
	
	// This method is called when the bungee is inside the slingshot, waiting for load.	
	public void HandleIdle() {
		// When no clip is playing, there is a one-in-five chance each physics step of starting a
		// random idle animation.
		if (!mAnimation.isPlaying)
			if (Random.Range(0, 5) % 5 == 0)
				PlayRandomAnimation();
	}
	
	public void HandleLoading() {}
	
	// This method is called when the bungee is loaded to be shot.
	public void HandleLoaded() {}
	
	public void HandleUnloading() {}

	// This method is called when the bungee is in drag state.	
	public void HandleDrag() {}
	
	public void HandleShot() {}
	
	// This method is called when the bungee has been shot, it has to manage the stop condition and other behaviours.
	public void HandleFlying() {
		
		if (gameObject == slingshotController.lastBungeeShot)
			lastShotMarkController.LeaveTrailMark(mTransform.position, 1.0f);
		
		// Bad condition.
		if (		(	(mRigidbody.IsSleeping())
					|| 	(
							(mRigidbody.velocity.sqrMagnitude < minSqrVelocityThreshold) 
							&& (mRigidbody.angularVelocity.sqrMagnitude < minSqrAngularVelocityThreshold)
						)
				)
				&& (isColliding || isInWater || wasInWater)
			)
		{
			// A frozen yellow bungee never starts the countdown, so it can hang in the air for as
			// long as it likes.
			if( (bungeeColor != EColor.eYELLOW) || (bungeeColor == EColor.eYELLOW) && (!freezedPosition) ){
				couldExplode = true;
			}
		} else {
			// Any movement or lift-off resets the timer, so the stop has to be continuous.
			couldExplode = false;
			staticBungeeTimer = 0.0f;	
		}

		// If it's inside explode area then BUMM!
		if (couldExplode){
			// Moving-platform levels add extra time so that a bungee riding a platform is not
			// destroyed too soon.
			staticBungeeTimer += Time.deltaTime;
			if (staticBungeeTimer >= GameUtils.STATIC_BUNGEE_MAX_TIME + gameDirector.MOVING_PLATFORM_LEVEL_EXTRA_TIME)
				BungeeExplode(GameUtils.EXPLODE_DELAY);
		}
		
		// Check if the bungee went outside the level boundaries.
		if ( (mTransform.position.x < levelAttributes.leftBoundaryPosX) || (mTransform.position.x > levelAttributes.rightBoundaryPosX) )
			BungeeExplode(0);
	}
	
	public void HandleSnapped(){}

	// This method is called when the bungee is been exploding
	public void HandleDead() {
		// The most recently shot bungee ends the flight and deactivates itself; another dead
		// bungee does so once that one is gone, else it stays in this state, hidden.
		explodeTimer += Time.deltaTime;
		
		if(	(explodeTimer >= explodeDelay) && (gameObject == slingshotController.lastBungeeShot || !slingshotController.lastBungeeShot.active) ){
			gameDirector.EndFlight();
			currentState = EBungeeState.eSTATE_CORPSE;
			gameObject.SetActiveRecursively(false);
		}
	}
		
	public void BeginDrag () {
		currentState = EBungeeState.eSTATE_DRAG;
		
		PlayDragAudio();
		slingshotController.EnableParabolaPrediction();
	}
	
	// Make the bungee move.
	public void Shoot(Vector3 position, Vector3 velocity) {
		// Enables rigidbody
		mRigidbody.isKinematic = false;
		mCollider.enabled = true;
		
		// Setup initial position
		mTransform.position = position;
		
		// Setup initial velocity
		mRigidbody.velocity = velocity;
		BeginFlight();
	
		slingshotController.DisableParabolaPrediction();
	}
	
	public void CancelShoot() {
		currentState = EBungeeState.eSTATE_LOADED;
		
		slingshotController.DisableParabolaPrediction();
	}
	
	
	public void BeginFlight(){
		lastShotMarkController.BeginFlight();
		currentState = EBungeeState.eSTATE_FLYING;
		mRigidbody.WakeUp();
		PlayReleaseAudio();
	}
	
	/*
	 *	Bungee actions
	 */
	
	public void BungeeExplode(float delay) {
		particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_CIRCULAR_EXPLOSION, mTransform.position, Quaternion.identity);
		
		mRigidbody.Sleep();
		mCollider.enabled = false;
		
		DisableRenderers();
		
		currentState = EBungeeState.eSTATE_DEAD;
		
		explodeDelay = delay;
	}
	
	/// <summary>
	/// Has the same effect as BungeeExplode; the success flag is not read here.
	/// </summary>
	public void BungeeSnapEnd (bool success, float delay) {

		particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_CIRCULAR_EXPLOSION, mTransform.position, Quaternion.identity);
		
		mRigidbody.Sleep();
		mCollider.enabled = false;
		
		DisableRenderers();

		currentState = EBungeeState.eSTATE_DEAD;
		
		explodeDelay = delay;
	}
	
	/*
	 *  Bungee Particular behaviour
	 */
	
	public void CreateExplosion () {
		particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_CIRCULAR_EXPLOSION, mTransform.position, Quaternion.identity);

		createdExplosion = true;
		
		Vector3 explosionPos = mTransform.position;
    	// Every rigidbody within the radius is pushed, with an upward modifier of 3, except other
    	// bungees, which includes this one.
    	Collider[] colliders = Physics.OverlapSphere( explosionPos, explosionRadius );
		foreach (Collider hit in colliders) {
			if (!hit)
				continue;
			
			if (hit.rigidbody && !hit.gameObject.CompareTag("Bungee"))
				hit.rigidbody.AddExplosionForce(explosionPower, explosionPos, explosionRadius, 3.0f );
		}
	}
	
	public void AddVelocity () {		
		// The speed is replaced by a purely horizontal one in the current direction of travel, and
		// vertical speed is dropped. Mathf.Sign returns 1 for zero, so a bungee that is not moving
		// sideways goes right.
		float sign = Mathf.Sign( mRigidbody.velocity.x );
		mRigidbody.velocity = sign*(Vector3.right)*velocityForce;
		
		addedVelocity = true;
	}
	
	/// <summary>
	/// Stores the velocity and pins the body in place. When the shared switch is set, this call
	/// only clears it and does nothing else.
	/// </summary>
	public void FreezePosition () {
		if( gameManager.switchYellowBungee == false ){

			freezedPosition = true;
			previousVelocity = mRigidbody.velocity;
			
			mRigidbody.useGravity = false;
			mRigidbody.isKinematic = true;
			mRigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			
			mRigidbody.Sleep();
		} else {
			gameManager.switchYellowBungee = false;
		}
	}
	
	public void ResumeFlight () {		
		if( gameManager.switchYellowBungee == false ){
			resumed = true;
			freezedPosition = false;
	
			// Gravity comes back on; in water, the lift from FixedUpdate still applies.
			mRigidbody.useGravity = true;
			mRigidbody.isKinematic = false;
			mRigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			mRigidbody.velocity = previousVelocity;
	
			mRigidbody.WakeUp();
		} else {
			gameManager.switchYellowBungee = false;
		}
	}
	
	public void HitWoodBlock (Collision collision) {
		WoodBlockController woodBlockController = (WoodBlockController)collision.collider.GetComponent(typeof(WoodBlockController));
		if (woodBlockController)
			ProcessWoodImpact(woodBlockController, collision);
	}
	
	public void HitStoneBlock (Collision collision) {}
	
	public void HitIceBlock (Collision collision) {
		IceBlockController iceBlockController = (IceBlockController)collision.collider.GetComponent(typeof(IceBlockController));
		// Kinematic (frozen or unshot) bungees do not break ice. Collision with the broken block
		// is ignored so the bungee passes through it while keeping 75% of its speed from before
		// impact.
		if (iceBlockController && !mRigidbody.isKinematic)
			if (collision.relativeVelocity.magnitude > iceBlockController.fragility){	
				Physics.IgnoreCollision(gameObject.collider, collision.collider);
				iceBlockController.Broke();
				mRigidbody.velocity = 0.75f*lastFrameVelocity;
			}
	}
	
	public void ProcessWoodImpact (WoodBlockController woodBlockController, Collision collision) {
		if (bungeeColor == EColor.eRED)
			woodBlockController.SetFire();
		
		// Only the first collision faster than 200 units per second damages wood. After that, the
		// bungee never breaks wood again, though a red bungee still sets fire on every touch.
		if (firstHit)
			if (!mRigidbody.isKinematic)
				if (collision.relativeVelocity.magnitude > minHitVelocity){

				particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_CIRCULAR2_EXPLOSION, mTransform.position, Quaternion.identity);
					
				firstHit = false;
				woodBlockController.fragility -= hitPower;
				
				if (woodBlockController.fragility <= 0){	
					Physics.IgnoreCollision(gameObject.collider, collision.collider);
					
					// The block breaks a frame later, after collision with it has been turned off,
					// and the bungee keeps 25% of its speed.
					woodBlockController.StartCoroutine(woodBlockController.BrokeOnNextFrame());
						
					mRigidbody.velocity = 0.25f * lastFrameVelocity;
				}
		}
	}
	
	/*
	 *  General behaviour
	 */
	
	public void PlayRandomAnimation () {
		int ANIM_LOW_LIMIT = 3;
		int ANIM_HIGH_LIMIT = 6;
		
		// Random.Range with ints excludes the upper limit, so the clip index is 3, 4 or 5.
		int randomIndex = Random.Range(ANIM_LOW_LIMIT, ANIM_HIGH_LIMIT);
		
		string animName = "Bungee_Ani_0" + randomIndex;
		
		mAnimation.clip = mAnimation.GetClip(animName);
		mAnimation.Play();
	}
	
	public void PlayDragAudio () {
		audioSource.clip = dragSound;
		audioSource.Play();
	}
	
	public void PlayHelloAudio () {
		audioSource.clip = helloSound;
		audioSource.Play();
	}
	
	public void PlayReleaseAudio () {
		audioSource.clip = releaseSound;
		audioSource.Play();
	}
	
	public void PlaySuccessAudio () {
		audioSource.clip = successSound;
		audioSource.Play();
	}
	
	/// <summary>
	/// A bungee is loaded only when it is idle, the slingshot is idle or loaded, and the camera is
	/// in selection, drag or auto-move.
	/// </summary>
	public void SelectBungee () {
		// Load the touched bungee if the slingshot is available and the camera is not moving
		if (currentState == EBungeeState.eSTATE_IDLE) 
			if (	slingshotController.currentState == ESlingshotState.eSTATE_IDLE 
					|| 	slingshotController.currentState == ESlingshotState.eSTATE_LOADED )
				if ( 	cameraController.currentState == ECameraState.eSTATE_SELECTION
						||	cameraController.currentState == ECameraState.eSTATE_DRAG
						||	cameraController.currentState == ECameraState.eSTATE_AUTO_MOVE) {
					slingshotController.LoadBungee(gameObject);
					
					PlayHelloAudio();
					
					currentState = EBungeeState.eSTATE_LOADED;
					
					if (gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
						gameDirector.tutorialController.DeactivateStep(GameUtils.BUNGEE_SELECTED);
				}
		
	}
	
	/*
	 *  Renderers stuff
	 */
	
	public void DisableRenderers() {
		foreach (Renderer renderer in mRenderers)
			renderer.enabled = false;
	}
	
	
	/*
	 *  Score stuff
	 */
	
	public void ShowScore(int score) {
		scorePanelInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_SCORE_PANEL, mTransform.position, Quaternion.identity);
		((Score)scorePanelInstance.GetComponentInChildren(typeof(Score))).ShowScore(score);
	}
	
	public GameObject ShowSnapMagneticEffect() {
		snapMagneticParticlesInstance = particlesPrefabs.Instantiate(EParticlePrefab.ePARTICLE_RAY, mTransform.position, Quaternion.identity);
		
		return snapMagneticParticlesInstance;
	}
	
	public void BungeeWasLoaded() {
		
		// Child the bungee with the slingshot
		mTransform.parent = slingshotController.transform;
		
		// Disable dragging but keep the updated target position
		((TweenPosition)slingshotController.slingshotPuller.GetComponent(typeof(TweenPosition))).enabled = false;
		
		// Hide the selection cam when a bungee is loaded
		if (cameraController.currentState == ECameraState.eSTATE_SELECTION)
			cameraController.ToggleSelectionCamera();
	}
	
	public void BungeeWasUnloaded() {
		currentState = EBungeeState.eSTATE_IDLE;
	
	}
	
		/*
	 *  Gestures
	 */
	
	public void OnFingerBegan() {}
	
	// Method for when need to select a bungee
	public void OnFingerEnded() {
		SelectBungee();
	}
	
	public void OnFingerCanceled() {}
	
	public void OnTap () {
		if (bungeeColor == EColor.eGREEN)
			if (!createdExplosion){
				CreateExplosion();

				lastShotMarkController.LeaveTrailMark(mTransform.position, 2.2f);
			}
		
		if (bungeeColor == EColor.eBLUE)
			if (!addedVelocity){
				AddVelocity();
				
				lastShotMarkController.LeaveTrailMark(mTransform.position, 2.2f);
			}
		
		if (bungeeColor == EColor.eYELLOW){
			// This gives one freeze followed by one resume; after a resume, further taps do
			// nothing.
			if ( (!freezedPosition) & (!resumed) )
				FreezePosition();
			else if ( (freezedPosition) & (!resumed) ){
				ResumeFlight();
				
				lastShotMarkController.LeaveTrailMark(mTransform.position, 2.2f);
			}
		}
	}
	
	void OnCollisionEnter(Collision collision) {
		isColliding = true;
		
		switch (collision.collider.tag) {
			case "Wood":
				HitWoodBlock(collision);
				break;
			case "Stone":
				break;
			case "Ice":
				HitIceBlock(collision);
				break;
			case "Water":
				break;
			case "Foreground":
				break;
		}
		
		// The first contact while the body is dynamic gives drag 0.1, which later water entry adds
		// to. The check only applies while drag is still zero.
		if (	(!mRigidbody.isKinematic)
				&& (mRigidbody.drag == 0) )
			mRigidbody.drag = 0.1f;
		
	}
	
	void OnCollisionStay() {
		isColliding = true;
	}
	
	void OnCollisionExit() {
		isColliding = false;
	}
	
	public void OnEnterWater () {
		isInWater = true;
		
		// Elastic to move slower into the water.
		if (bungeeColor != EColor.eORANGE)
			mRigidbody.drag += 0.15f;
		
		// This stays set after leaving the water, so a slow bungee that once touched water can
		// still start the stop countdown.
		if (!wasInWater)
			wasInWater = true;
	}
	
	public void OnExitWater () {
		isInWater = false;
		
		// The water's drag goes when leaving it.
		if (bungeeColor != EColor.eORANGE)
			mRigidbody.drag -= 0.15f;
	}
}
