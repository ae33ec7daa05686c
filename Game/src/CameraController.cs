using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
[AddComponentMenu("BungeesRescue/Camera/Camera Controller")]
public class CameraController : MonoBehaviour {
	private GameManager gameManager;
	private GameObject target;
	private BungeeController targetBungeeController;
	public bool shouldFollowTarget = false;
	
	public ECameraState currentState = ECameraState.eSTATE_PREVIEW; 
	private ECameraState beforeSelectionState = ECameraState.eSTATE_PREVIEW; // Variable that stores before selection. Game states (multitouch).
	public float moveSpeed = 25.0f;
	
	private Vector3 beforeFlightPosition = Vector3.zero;
	
	// Position and dimension vairables.
	private float desiredOrthographicSize; // Variable that stores the desired orthographic size.
	private float oldOrthographicSize; // Variable that stores the old orthographic size.
	private float orthographicSizeDelta; // Variable that stores the orthographic size delta.
	private float zoomSpeed; // Variable that stores the zoom speed.
	public float regularOrthographicSizeRatio = 0.75f; // Regular orthographic size ratio (x/maxOrtographicSize).
	private float regularOrthographicSize = 500.0f; // Regular orthographic size.
	private float maxOrthographicSize = 500.0f; // Max orthographic size.
	private float selectionOrthographicSize = 150.0f; // Selection  orthographic size.
	private float minOrthographicSize = 150.0f; // Min orthographic size.
	
	private Vector3 defaultPosition = Vector3.zero;
	private float regularPositionX; // Regular position x (position when it only can see the slingshot at the left).
	private float selectionPositionOffsetX; // The camera position offset x because the screen is not squared. Used in selection methods.
	public float selectionPositionMinOffsetX = -50; // Min selection camera position offset x. We want to see the slingshot at the left.
	
	public float minSelectionThreshold = -260; // Bungees can fly randomly in the air, we do not want to confuse the player with this interaction
	
	// Auxiliary positions and orthographic size variables.
	private Vector3 dragSavedPosition = Vector3.zero; // Variable that saves last position to return back (Selection Camera). Based on bungee's position.
	private float dragSavedOrthographicSize; // Variable that saves last orthographic size to return back (Selection Camera).
	
	// Position variables
	private float dragDeltaX; // Variable that stores the drag delta X.
	public float posDampingConst = 8; // Const damping for position.
	private float posSpringConst; // Const spring for position.
	private float springSpeed; // Var spring speed, based on physics.
	
	// Auxiliary variables.
	private float deltaWorldX; // Variable that stores the delta world X.
	
	// Auto move variables.
	private float defaultSwipeSpeed = 5.0f; // Default swipe speed.
	private float swipeDeltaX; // Var swipe's displacement.
	private bool isBouncing = false; // External var to check is bouncing.
	
	public float previewTimer = 2.0f;
	
	private Hashtable iTweenHashtable;
	
	// Parallax Planes.
	public GameObject background; // Background plane.
	public GameObject clouds; // Clouds plane.
	public GameObject midground; // Middleground plane.
	private Camera parallaxCameraBackground; // Parallax camera background.
	private Camera parallaxCameraClouds; // Parallax camera clouds.
	private Camera parallaxCameraMidground; // Parallax camera midground.
	
	// Auxiliary Instances.
	private LevelAttributes levelAttributes;
	private Rect levelBounds; // Level bounds.
	private SlingshotController slingshotController; // Slingshot controller.
	private Transform mTransform; // Cached transform component.
	private Camera mCamera; // Cached camera component.
	private GameDirector gameDirector;
	private InputManager inputManager;
	
	// Level finished vars
	private float showLevelFinishedTimer;
	private float showLevelFinishedDelay;
	
	// Awake
	public virtual void Awake () {
		// Init vars.
		levelAttributes = LevelAttributes.GetInstance();
		levelBounds = levelAttributes.bounds;
		Start();
		// Damping squared over four is the critically damped spring constant for unit mass, so the
		// edge bounce settles without oscillating. With damping 8 the spring constant is 16.
		posSpringConst = posDampingConst * posDampingConst / 4;
	}
	
	// Init this instance.
	public virtual void Start () {
		// Init vars.
		gameManager = GameManager.GetInstance();
		slingshotController = (SlingshotController)GameObject.Find("Launcher").GetComponent(typeof(SlingshotController));
		mTransform = transform;
		mCamera = camera;
		gameDirector = (GameDirector)GameObject.Find("GameDirector").GetComponent(typeof(GameDirector));
		inputManager = InputManager.GetInstance();
		parallaxCameraBackground = (Camera) GameObject.Find("ParallaxCamera_Background").GetComponent(typeof(Camera));
		parallaxCameraClouds = (Camera) GameObject.Find("ParallaxCamera_Clouds").GetComponent(typeof(Camera));
		parallaxCameraMidground = (Camera) GameObject.Find("ParallaxCamera_Midground").GetComponent(typeof(Camera));
		InitCameraPosition();
		EditorCameraController editorCameraController = (EditorCameraController)gameObject.GetComponent(typeof(EditorCameraController));
		// Both controllers live on the same object, so the editor one is switched off to stop them
		// fighting over the transform.
		if(editorCameraController) editorCameraController.enabled = false; // Disable editor camera controller.
	}
	
	// Init camera position
	public virtual void InitCameraPosition () {
		// This half-height makes the visible width equal the level width. Example: a level 2000
		// wide on a 1.6 aspect screen gives 0.5 * 2000 / 1.6 = 625.
		maxOrthographicSize = 0.5f * (levelBounds.width / mCamera.aspect); // Set max orthographic size (using level's width).
		regularOrthographicSize = regularOrthographicSizeRatio * maxOrthographicSize;
		// This is the old size minus the new one. MoveCamera subtracts it from Y, so the bottom of
		// the view stays where it was while the size changes.
		orthographicSizeDelta = mCamera.orthographicSize - maxOrthographicSize;
		mCamera.orthographicSize = maxOrthographicSize; // Set current orthographic size (using maximum orthographic size).
		// Set regular position to see the slingshot at the left.
		Vector3 cameraLeftBorderPosition = mCamera.ScreenToWorldPoint(new Vector3(0, 0, 0));
		Vector3 cameraCenterPosition = mCamera.ScreenToWorldPoint(new Vector3(0.5f * Screen.width, 0, 0));
		float cameraHalfWidth = (cameraCenterPosition.x - cameraLeftBorderPosition.x);
		// Places the view's left edge on the level's left boundary, so the slingshot sits at the
		// screen's left side.
		regularPositionX = levelAttributes.leftBoundaryPosX + cameraHalfWidth;
		mTransform.position = mTransform.position.Change(x: regularPositionX);
		// The X delta is zero, so this call only shifts Y to keep the bottom edge fixed after the
		// size was forced to the maximum.
		MoveCamera (0, orthographicSizeDelta);
        ScaleParallaxPlanes();
        // Captured after the initial fit. The level-finished zoom returns here.
        defaultPosition = mTransform.position;
	}
	
	// Update this instance.
	public virtual void LateUpdate () {
		// Check gameStates.
		if(gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || gameManager.gameState == GameManager.GameStates.eSTATE_TIPS) {
			// Check current State.
			switch(currentState) {
				case ECameraState.eSTATE_PAUSED: 		HandlePaused(); 	break;
				case ECameraState.eSTATE_PREVIEW:		HandlePreview(); 	break;
				case ECameraState.eSTATE_AUTO_ZOOM:		HandleAutoZoom(); 	break;
				case ECameraState.eSTATE_TUTORIAL: 		HandleTutorial(); 	break;
				case ECameraState.eSTATE_SELECTION: 	HandleSelection(); 	break;
				case ECameraState.eSTATE_DRAG: 			HandleDrag(); 		break;
				case ECameraState.eSTATE_AUTO_MOVE: 	HandleAutoMove(); 	break;
	            case ECameraState.eSTATE_FLIGHT:        HandleFlight();     break;
				case ECameraState.eSTATE_AFTERMATH:		HandleAftermath(); 	break;
			}
		}
	}
	
	// Paused state.
	public virtual void HandlePaused () {

	}
	
	// Preview state.
	public virtual void HandlePreview () {
		previewTimer -= Time.deltaTime;
		// This runs only once the countdown reaches zero. It does not re-run every frame, because
		// toggling moves the state into auto-zoom.
		if(previewTimer <= 0) ToggleSelectionCamera (); // Load bungee selection camera.
	}

	// Auto zoom state.
	public virtual void HandleAutoZoom () {

	}
	
	// Tutorial state.
	public virtual void HandleTutorial () {
		// Transition to PREVIEW state when the tutorial is over.
		if (gameDirector.tutorialController.Index >= gameDirector.tutorialController.StepList.Count) currentState = ECameraState.eSTATE_PREVIEW;
	}
	
	// Selection state.
	public virtual void HandleSelection () {
		// Poll zoom events (Multitouch).
		if (gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL && gameManager.gameState != GameManager.GameStates.eSTATE_TIPS) {
			if (inputManager.IsDoingPinch()) { // Check if it's zooming out.
				zoomSpeed = inputManager.GetPinchSpeed(); 
				// Only a pinch-out, meaning a negative speed, leaves selection. Pinching in
				// further is ignored.
				if(zoomSpeed < 0) { 
					ToggleSelectionCamera (); 
					zoomSpeed = 0; // If it's zooming out we have to load to the default camera (drag camera).
				}
			} 
			
			deltaWorldX = inputManager.GetWorldDeltaX(); // Get swipe's displacement.
			// Only a rightward swipe past the minimum delta leaves selection. Leftward or small
			// swipes are ignored.
			if(deltaWorldX > InputManager.SWIPE_MIN_DELTA) { 
				ToggleSelectionCamera (); // Load default camera (drag camera).
			}
		}
	}
	
	// Drag state.
	public virtual void HandleDrag () {
		if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL) { // Don't handle if we're in tutorial.
			// The camera is frozen while the slingshot is being pulled, so aiming and panning
			// never mix.
			if (slingshotController.currentState != ESlingshotState.eSTATE_DRAG) {
			
				// Poll inputs (Multitouch).
				deltaWorldX = inputManager.GetWorldDeltaX(); // Get swipe's displacement.
				dragDeltaX = deltaWorldX;
				zoomSpeed = inputManager.GetPinchSpeed(); // Get zoom speed.
			
				// Calculate camera orthographic size.
				desiredOrthographicSize = mCamera.orthographicSize - zoomSpeed; // Get desired orthographic size.
				desiredOrthographicSize = Mathf.Clamp (desiredOrthographicSize, minOrthographicSize, maxOrthographicSize); // Adjust range.
				oldOrthographicSize = mCamera.orthographicSize; // Save old orthographic size.
				// The factor 50 * deltaTime is close to 1 at typical frame rates, so the zoom
				// nearly reaches the clamped target each frame. At frame times of 0.02 s or longer
				// Lerp clamps it to 1 and the target is reached outright.
				mCamera.orthographicSize = Mathf.Lerp (mCamera.orthographicSize, desiredOrthographicSize, 50* Time.deltaTime); // Calculate current orthographic size.
				// This is positive when zooming in. MoveCamera lowers Y by the same amount, so the
				// bottom of the view (Y minus size) stays fixed while pinching.
				orthographicSizeDelta = oldOrthographicSize - mCamera.orthographicSize; // Calculate orthographic size delta.
				
				// Calculate camera displacement.
				Vector3 targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Local target left corner world position.
                Vector3 cameraLeftCornerWorldPosition = mCamera.ScreenToWorldPoint(new Vector3(0, 0, targetLeftCornerWorldPosition.z)); // Camera left corner (screen) world position.
                Vector3 cameraCenterWorldPosition = mCamera.ScreenToWorldPoint(new Vector3(0.5f * Screen.width, 0, targetLeftCornerWorldPosition.z)); // Camera center (screen) world position.
                float cameraLeftCornerWorldHalfWidth = cameraCenterWorldPosition.x - cameraLeftCornerWorldPosition.x; // Camera world half width. 

                float externalSpringInfluence = 0; // External spring influence. Based on physics.
                // This only triggers while the view is past the left boundary and the finger is
                // not pulling back toward the level.
                if (targetLeftCornerWorldPosition.x - cameraLeftCornerWorldHalfWidth < levelAttributes.leftBoundaryPosX && deltaWorldX <= 0) { // Camera boundary's left detection.
					// Limiting the pull past the edge to half a unit per frame makes the boundary
					// feel stiff.
					deltaWorldX = Mathf.Clamp(deltaWorldX, -0.5f, 0);
					targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Recalculate target left corner world position.
					// This is negative while the view is past the left boundary, so the spring
					// term drives springSpeed negative. Subtracting speed * deltaTime then pushes
					// the camera back to the right.
					float positionXDelta = targetLeftCornerWorldPosition.x - cameraLeftCornerWorldHalfWidth - levelAttributes.leftBoundaryPosX; // Calculate position x delta.
					// Spring pull minus damping on the current speed, integrated explicitly with
					// deltaTime on the next line. springSpeed persists between frames and is never
					// reset here.
					externalSpringInfluence = posSpringConst * positionXDelta - posDampingConst * springSpeed; // Calculate external spring influence.
					springSpeed = springSpeed + externalSpringInfluence*Time.deltaTime; // Update spring speed.
					deltaWorldX = targetLeftCornerWorldPosition.x - springSpeed*Time.deltaTime - mTransform.position.x; // Recalculate swipe's displacement.
				}
                else if (targetLeftCornerWorldPosition.x + cameraLeftCornerWorldHalfWidth > levelAttributes.rightBoundaryPosX && deltaWorldX >= 0) { // Camera boundary's right detection.
					deltaWorldX = Mathf.Clamp(deltaWorldX, 0, 0.5f);
					targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Recalculate target left corner world position.
					// Mirror of the left case: this is negative while past the right boundary. The
					// negated spring constant makes springSpeed positive, so the camera is pushed
					// back to the left.
					float positionXDelta = levelAttributes.rightBoundaryPosX - (targetLeftCornerWorldPosition.x + cameraLeftCornerWorldHalfWidth); // Recalculate position x delta.
					externalSpringInfluence = -posSpringConst * positionXDelta - posDampingConst * springSpeed; // Calculate external spring influence.
					springSpeed = springSpeed + externalSpringInfluence*Time.deltaTime; // Update spring speed.
					deltaWorldX = targetLeftCornerWorldPosition.x - springSpeed*Time.deltaTime - mTransform.position.x; // Recalculate swipe's displacement.
				}

				// Set new camera's position (Check this while transitioning the camera orthographicSize).
				if(currentState != ECameraState.eSTATE_AUTO_ZOOM) {
					MoveCamera (deltaWorldX, orthographicSizeDelta);
					ScaleParallaxPlanes();
				}
			}
		}
	}
	
	// Auto move state.
	public virtual void HandleAutoMove () {
		if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL) { // Don't handle if we're in tutorial.
			// Poll events.
			zoomSpeed = inputManager.GetPinchSpeed(); // Get zoomSpeed.
		
			// Calculate camera orthographic size.
			desiredOrthographicSize = mCamera.orthographicSize - zoomSpeed; // Get desired orthographic size.
			desiredOrthographicSize = Mathf.Clamp (desiredOrthographicSize, minOrthographicSize, maxOrthographicSize); // Adjust range.
			oldOrthographicSize = mCamera.orthographicSize; // Save old orthographic size.
			mCamera.orthographicSize = Mathf.Lerp (mCamera.orthographicSize, desiredOrthographicSize, 50* Time.deltaTime); // Calculate current orthographic size.
			orthographicSizeDelta = oldOrthographicSize - mCamera.orthographicSize; // Calculate orthographic size delta.
			
			// Calculate camera displacement.
			// deltaWorldX is not re-polled here. It keeps the value set when the finger lifted, so
			// the camera coasts at that per-frame speed until a boundary or a new touch changes
			// it.
			Vector3 targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Local target left corner world position.
            Vector3 cameraLeftCornerWorldPosition = mCamera.ScreenToWorldPoint(new Vector3(0, 0, targetLeftCornerWorldPosition.z)); // Camera left corner (screen) world position.
            Vector3 cameraCenterWorldPosition = mCamera.ScreenToWorldPoint(new Vector3(0.5f * Screen.width, 0, targetLeftCornerWorldPosition.z)); // Camera center (screen) world position.
            float cameraLeftCornerWorldHalfWidth = cameraCenterWorldPosition.x - cameraLeftCornerWorldPosition.x; // Camera world half width. 

            float externalSpringInfluence = 0; // External spring influence. Based on physics.
            if (targetLeftCornerWorldPosition.x - cameraLeftCornerWorldHalfWidth < levelAttributes.leftBoundaryPosX && deltaWorldX <= 0) { // Camera boundary's left detection.
				deltaWorldX = Mathf.Clamp(deltaWorldX, -0.5f, 0);
				targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Recalculate target left corner world position.
				float positionXDelta = targetLeftCornerWorldPosition.x - cameraLeftCornerWorldHalfWidth - levelAttributes.leftBoundaryPosX; // Calculate position x delta.
				externalSpringInfluence = posSpringConst * positionXDelta - posDampingConst * springSpeed; // Calculate external spring influence.
				springSpeed = springSpeed + externalSpringInfluence*Time.deltaTime; // Update spring speed.
				deltaWorldX = targetLeftCornerWorldPosition.x - springSpeed*Time.deltaTime - mTransform.position.x; // Recalculate swipe's displacement.
				// The spring has reversed the motion, so the bounce-back phase is flagged.
				if(deltaWorldX > 0) isBouncing = true;
			} else if (targetLeftCornerWorldPosition.x + cameraLeftCornerWorldHalfWidth > levelAttributes.rightBoundaryPosX && deltaWorldX >= 0) { // Camera boundary's right detection.
				deltaWorldX = Mathf.Clamp(deltaWorldX, 0, 0.5f);
				targetLeftCornerWorldPosition = mTransform.position + new Vector3(deltaWorldX, 0, 0); // Recalculate target left corner world position.
				float positionXDelta = levelAttributes.rightBoundaryPosX - (targetLeftCornerWorldPosition.x + cameraLeftCornerWorldHalfWidth); // Recalculate position x delta.
				externalSpringInfluence = -posSpringConst * positionXDelta - posDampingConst * springSpeed; // Calculate external spring influence.
				springSpeed = springSpeed + externalSpringInfluence*Time.deltaTime; // Update spring speed.
				deltaWorldX = targetLeftCornerWorldPosition.x - springSpeed*Time.deltaTime - mTransform.position.x; // Recalculate swipe's displacement.
				if(deltaWorldX < 0) isBouncing = true; // External var to check is bouncing.
			} else if (targetLeftCornerWorldPosition.x + cameraLeftCornerWorldHalfWidth <= levelAttributes.rightBoundaryPosX && isBouncing) deltaWorldX = 0; // Reset delta world x (To avoid flickering when bouncing and camera is touching boundaries).

			// Set new camera's position (Check this while transitioning the camera orthographicSize).
			if(currentState != ECameraState.eSTATE_AUTO_ZOOM) {
				MoveCamera (deltaWorldX, orthographicSizeDelta);
				ScaleParallaxPlanes();
			}
		}
	}
	
	// Flight state.
	public virtual void HandleFlight () {
        if (targetBungeeController.currentState == EBungeeState.eSTATE_FLYING) {
            Vector3 oldPosition = mTransform.position;
		    // The goal is computed before either axis moves, so the X and Y lerps both chase the
		    // same point this frame.
		    Vector3 goalPosition = GetGoalPosition ();
		    // Each frame closes a Time.deltaTime * 5 share of the gap. At 60 fps that is about
		    // 0.083, so the camera trails the bungee smoothly instead of snapping to it.
		    float positionX = Mathf.Lerp (mTransform.position.x, goalPosition.x, Time.deltaTime * 5f);
		    mTransform.position = mTransform.position.Change(x: positionX);
            // This only moves vertically when the goal is at least 150 high or the bungee is
            // falling. A low shot that is still rising keeps the current height.
            if (goalPosition.y >= 150 || target.rigidbody.velocity.y < 0) { // Don't move camera vertically when position is low and the bungee is ascending.
                float positionY = Mathf.Lerp(mTransform.position.y, goalPosition.y, Time.deltaTime * 5f);
                mTransform.position = mTransform.position.Change(y: positionY);
            }
            // The horizontal shift is measured after the lerp so the parallax cameras move by
            // exactly what this camera moved.
            deltaWorldX = mTransform.position.x - oldPosition.x;
            MoveParallaxPlanes(deltaWorldX);
            ScaleParallaxPlanes();
        }
	}
	
	// Aftermath state.
	public virtual void HandleAftermath () {
		showLevelFinishedTimer += Time.deltaTime;
		// SetAutoZoomInState switches the state away from aftermath, so this fires only once. With
		// a delay of 0 (a failed level) it fires on the first aftermath frame.
		if(showLevelFinishedTimer >= showLevelFinishedDelay) SetAutoZoomInState (defaultPosition, maxOrthographicSize, 1, "ShowLevelFinished");
		else if(showLevelFinishedTimer >= GameUtils.EXPLODE_DELAY) {} // Delay before explode bungees.
	}
	
	// Get goal position.
	public virtual Vector3 GetGoalPosition () {
		float leadTimeFraction = 0.3f; // Time ahead of the target as a fraction of the target's velocity.
		// The Y limit is 0, so the clamp below always removes vertical lead and only horizontal
		// velocity moves the aim point ahead.
		Vector2 maxAimOffset = new Vector2(500, 0); // Maximum dist camera can be ahead of target.
		
		// Target info.
		Vector3 aheadTargetPos = target.transform.position;
		aheadTargetPos.z = mTransform.position.z;
		Vector3 targetVelocity; // Target's velocity.
		Rigidbody targetRigidbody = (Rigidbody)target.GetComponent(typeof(Rigidbody));
		targetVelocity = targetRigidbody.velocity;
		
		// Calculate ahead of target position based on maxium dist camera can be ahead of target.
		Vector3 offset = targetVelocity * leadTimeFraction; // Position at which target would be predicted based on lead time.
		offset.x = Mathf.Clamp(offset.x, -maxAimOffset.x, maxAimOffset.x);
		offset.y = Mathf.Clamp(offset.y, -maxAimOffset.y, maxAimOffset.y);
		offset.z = 0;
		
		aheadTargetPos += offset; // Finish setting aheadTargetPos.
		
		Vector3 boundedPos = Vector3.zero; // Bounded position.
		Vector3 returnedPosition = mTransform.position;
				 
		// Set new transform position.
		transform.position = aheadTargetPos; // Set bounds at predicted target position (accounting for lead).
		Vector3 topRight = mCamera.WorldToViewportPoint(target.transform.position);
		Vector3 maxCornerPos = mCamera.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, topRight.z));
		
		// Set maximum position.
		boundedPos.x = Mathf.Min(levelBounds.xMax - maxCornerPos.x, 0);
		boundedPos.y = Mathf.Min(levelBounds.yMax - maxCornerPos.y, 0);
		aheadTargetPos += boundedPos; // Bounded position for top right border.
		transform.position = aheadTargetPos; // Finish setting transform position.
		
		// Set minimum position.
		Vector3 bottomLeft = mCamera.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, topRight.z));
		// A positive value means the bottom-left corner would fall outside the level, so the aim
		// point is pushed inward. This runs after the top-right fix, so where both apply, the left
		// and bottom edges take precedence.
		boundedPos.x = Mathf.Max(levelBounds.xMin - bottomLeft.x, 0);
		boundedPos.y = Mathf.Max(levelBounds.yMin - bottomLeft.y, 0);
		aheadTargetPos += boundedPos;
		
		transform.position = returnedPosition; // Reset position.
		
		return aheadTargetPos;
	}
	
	// Move camera.
	public virtual void MoveCamera (float deltaX, float deltaY) {
		Vector3 position = mTransform.position;
		position.x = position.x + deltaX;
		// X is clamped to the boundaries before parallax is updated, but the parallax layers
		// receive the requested delta, not the clamped one.
		position.x = Mathf.Clamp (position.x, levelAttributes.leftBoundaryPosX, levelAttributes.rightBoundaryPosX);
		mTransform.position = position;
		// deltaY is an orthographic size change. Subtracting it keeps the view's bottom edge in
		// place.
		position.y = position.y - deltaY;
		mTransform.position = mTransform.position.Change(y: position.y);
		MoveParallaxPlanes (deltaX);
	}
		
	// Move parallax planes
	public virtual void MoveParallaxPlanes (float xDisplacement) {
		// Use parallax cameras to mantain realistic proportion between planes at screen space.
		if(parallaxCameraBackground) {
			// The layers move at different fractions of the camera's motion to create depth. A
			// 100-unit pan moves the background 10, the clouds 12 and the midground 40.
			parallaxCameraBackground.transform.position = parallaxCameraBackground.transform.position.Change(x: parallaxCameraBackground.transform.position.x + xDisplacement * 0.1f);
			parallaxCameraBackground.transform.position = parallaxCameraBackground.transform.position.Change(y: mTransform.position.y);
		}
		if(parallaxCameraClouds) {
			parallaxCameraClouds.transform.position = parallaxCameraClouds.transform.position.Change(x: parallaxCameraClouds.transform.position.x + xDisplacement * 0.12f);
			parallaxCameraClouds.transform.position = parallaxCameraClouds.transform.position.Change(y: mTransform.position.y);
		}
		if(parallaxCameraMidground) {
			parallaxCameraMidground.transform.position = parallaxCameraMidground.transform.position.Change(x: parallaxCameraMidground.transform.position.x + xDisplacement * 0.4f);
			parallaxCameraMidground.transform.position = parallaxCameraMidground.transform.position.Change(y: mTransform.position.y);
		}
	}
	
	// Scale parallax planes.
	public virtual void ScaleParallaxPlanes () {
		if(parallaxCameraBackground) {
			// Every parallax camera uses the main camera's size, so the layers zoom together with
			// the scene.
			parallaxCameraBackground.orthographicSize = mCamera.orthographicSize;
			parallaxCameraBackground.transform.position = parallaxCameraBackground.transform.position.Change(y: mTransform.position.y);
		}
		if(parallaxCameraClouds) {
			parallaxCameraClouds.orthographicSize = mCamera.orthographicSize;
			parallaxCameraClouds.transform.position = parallaxCameraClouds.transform.position.Change(y: mTransform.position.y);
		}
		if(parallaxCameraMidground) {
			parallaxCameraMidground.orthographicSize = mCamera.orthographicSize;
			parallaxCameraMidground.transform.position = parallaxCameraMidground.transform.position.Change(y: mTransform.position.y);
		}
	}
	
	// ITween position update zoom in.
	public virtual void ITweenPositionUpdateZoomIn (Vector2 position) {
		float tmpDeltaWorldX = position.x - mTransform.position.x;
		// On zoom-in, Y comes straight from the tween. X goes through MoveCamera, so it stays
		// clamped and the parallax layers follow.
		mTransform.position = mTransform.position.Change(y: position.y);
		MoveCamera (tmpDeltaWorldX, 0);
	}
	
	// ITween position update zoom out.
	public virtual void ITweenPositionUpdateZoomOut (Vector2 position) {
		float tmpDeltaWorldX = position.x - mTransform.position.x;
		// Zoom-out tweens Y as well, but only X is applied here. The size handler moves Y instead,
		// to keep the bottom edge fixed.
		MoveCamera (tmpDeltaWorldX, 0);
	}
	
	// ITween orthographicSize update zoom in.
	public virtual void ITweenOrthographicSizeUpdateZoomIn (float orthographicSize) {
		orthographicSizeDelta = mCamera.orthographicSize - orthographicSize;
		mCamera.orthographicSize = orthographicSize;
        ScaleParallaxPlanes();
	}
	
	// ITween orthographicSize update zoom out.
	public virtual void ITweenOrthographicSizeUpdateZoomOut (float orthographicSize) {
		orthographicSizeDelta = mCamera.orthographicSize - orthographicSize;
		mCamera.orthographicSize = orthographicSize;
		// This keeps the bottom of the view fixed as the size grows, the same rule MoveCamera
		// applies during drag.
		mTransform.position = mTransform.position.Change(y: mTransform.position.y - orthographicSizeDelta); // Adjust Y camera position.
        ScaleParallaxPlanes();
	}
	
	// Camera selection toggle.
	public virtual void ToggleSelectionCamera () {
		Vector3 pos = Vector3.zero;
		float tmpOrthographicSize;
		Vector3 origPos;
		Vector3 finalPos;
		
		// Check idle bungees.
		if(GameDirector.CheckIdleBungeesLeft () && (currentState == ECameraState.eSTATE_DRAG || currentState == ECameraState.eSTATE_AUTO_MOVE || currentState == ECameraState.eSTATE_PREVIEW
			|| currentState == ECameraState.eSTATE_FLIGHT)) { // Go: Selection Camera.
			// Remembered so that leaving selection knows whether to return to the saved drag view
			// or to the regular overview.
			beforeSelectionState = currentState;
			dragSavedPosition = mTransform.position; // Save last position.
			dragSavedOrthographicSize = mCamera.orthographicSize; // Save last orthographic size.
			pos = ((BungeesManager)gameDirector.GetComponent(typeof(BungeesManager))).GetLastBungeeInQueue ().transform.position; // Get last bungee's position in queue.
			pos.y = slingshotController.transform.position.y; // Slingshot's position at camera's middle.
			// Caps X at minSelectionThreshold, so a queued bungee drifting to the right cannot
			// pull the selection view away from the slingshot. Example: a bungee at -100 is
			// treated as -260.
			pos.x = Mathf.Clamp(pos.x, Mathf.NegativeInfinity, minSelectionThreshold);

			// Calculate offset (Camera is not necesarily squared).
			tmpOrthographicSize = mCamera.orthographicSize;
			// The size is switched briefly so the half-width is measured at the zoom the camera
			// will end at. The next lines restore the real size, since the tween animates from it.
			mCamera.orthographicSize = selectionOrthographicSize; // Bungees queue are always at the selection camera state.
			origPos = mCamera.ScreenToWorldPoint(new Vector3(0, 0, 300));
			finalPos = mCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 300));
			// This is the world half-width of the view. Adding it puts the bungee at the left edge
			// rather than the center. selectionPositionMinOffsetX then moves the view 50 units
			// left by default so the slingshot side stays visible.
			selectionPositionOffsetX = finalPos.x - origPos.x; // Calculate offset.
			selectionPositionOffsetX += selectionPositionMinOffsetX; // Adjusted camera offset to see (bungees queue + slingshot left side).
			mCamera.orthographicSize = tmpOrthographicSize;
			
			pos.x = pos.x + selectionPositionOffsetX;
			
			SetAutoZoomInState(pos, selectionOrthographicSize, 1, "ReadyToSelect");
			
		} else if(currentState == ECameraState.eSTATE_SELECTION) { // Back to last camera view.			
			// Disable bungee queue colliders.
			slingshotController.SetBungeesTags (false);
			
			// Update state.
			if(beforeSelectionState != ECameraState.eSTATE_FLIGHT && beforeSelectionState != ECameraState.eSTATE_PREVIEW) SetAutoZoomOutState(dragSavedPosition, dragSavedOrthographicSize, 1, "ReadyToPlay");
			else {
				// Set queue's position
				GameObject lastBungee = ((BungeesManager)gameDirector.GetComponent(typeof(BungeesManager))).GetLastBungeeInQueue(); // Get last bungee in queue.
				if(lastBungee) pos = lastBungee.transform.position; // Restore last bungee position in queue.
				else pos.x = regularPositionX; // Last bungee doesn't exist anymore (All idle bungees flew).
				pos.y = slingshotController.transform.position.y; // Slingshot's position at camera's middle.
				pos.x = Mathf.Clamp(pos.x, Mathf.NegativeInfinity, minSelectionThreshold);

				// Calculate offset (Camera is not necesarily squared).
				tmpOrthographicSize = mCamera.orthographicSize;
				// Same measurement as on entry, but at the regular size, because that is the size
				// this zoom-out ends at.
				mCamera.orthographicSize = regularOrthographicSize; // Bungees queue are always at the selection camera state.
				origPos = mCamera.ScreenToWorldPoint(new Vector3(0, 0, 300));
				finalPos = mCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, 0, 300));
				selectionPositionOffsetX = finalPos.x - origPos.x; // Calculate offset.
				selectionPositionOffsetX += selectionPositionMinOffsetX; // Adjusted camera offset to see (bungees queue + slingshot left side).
				mCamera.orthographicSize = tmpOrthographicSize;
				
				pos.x = pos.x + selectionPositionOffsetX;
				
				SetAutoZoomOutState(pos, regularOrthographicSize, 1, "ReadyToPlay");
			}
		}
	}
	
	// Ready to play.
	public virtual void ReadyToPlay () {
		slingshotController.EnableSlingshotCollider (); // Enable slingshot's collider for right click.
		currentState = ECameraState.eSTATE_DRAG;
	}
	
	// Ready to selection state.
	public virtual void ReadyToSelect () {
		slingshotController.DisableSlingshotCollider (); // Disable slingshot's collider for right click.
		SetSelectionState ();
	}
		
	// Set auto zoom in state (Disable slingshot's collide for preventing right clicking).
	public virtual void SetAutoZoomInState (Vector3 targetPosition, float targetOrthographicSize, float time, string onCompleteFunctionName) {
		// iTween calls the update and complete handlers by method name on this object. Renaming
		// any of these methods silently breaks the tween.
		iTweenHashtable = iTween.Hash(
										"from", new Vector2(mTransform.position.x, mTransform.position.y),
										"to", new Vector2(targetPosition.x, targetPosition.y),
										"time", time,
										"easetype", "easeInOutQuad",
		                               	"onupdate", "ITweenPositionUpdateZoomIn",
										"oncomplete", onCompleteFunctionName
										);
		// Position and size are two independent tweens with the same time and ease, so they finish
		// together. Only the position tween carries the completion callback.
		iTween.ValueTo(this.gameObject, iTweenHashtable);
		iTweenHashtable = iTween.Hash(
										"from", mCamera.orthographicSize,
										"to", targetOrthographicSize,
										"time", time,
										"easetype", "easeInOutQuad",
										"onupdate", "ITweenOrthographicSizeUpdateZoomIn"
										);
		iTween.ValueTo(this.gameObject, iTweenHashtable);
		// The state is set after the tweens start. While in this state LateUpdate does nothing, so
		// the tween callbacks alone drive the camera.
		currentState = ECameraState.eSTATE_AUTO_ZOOM;
	}
	
	// Set auto zoom out state.
	public virtual void SetAutoZoomOutState (Vector3 targetPosition, float targetOrthographicSize, float time, string onCompleteFunctionName) {
		iTweenHashtable = iTween.Hash(
										"from", new Vector2(mTransform.position.x, mTransform.position.y),
										"to", new Vector2(targetPosition.x, targetPosition.y),
										"time", time,
										"easetype", "easeInOutQuad",
		                               	"onupdate", "ITweenPositionUpdateZoomOut",
										"oncomplete", onCompleteFunctionName
										);
		iTween.ValueTo(this.gameObject, iTweenHashtable);
		iTweenHashtable = iTween.Hash(
										"from", mCamera.orthographicSize,
										"to", targetOrthographicSize,
										"time", time,
										"easetype", "easeInOutQuad",
		                               	"onupdate", "ITweenOrthographicSizeUpdateZoomOut"
										);
		iTween.ValueTo(this.gameObject, iTweenHashtable);
		currentState = ECameraState.eSTATE_AUTO_ZOOM;
	}

	// Set selection state.
	public virtual void SetSelectionState () {
		currentState = ECameraState.eSTATE_SELECTION;
		slingshotController.SetBungeesTags (true);
	}
	
	// Set flight state.
	public virtual void SetFlightState (GameObject newTarget) {
        target = newTarget;
        targetBungeeController = (BungeeController)target.GetComponent(typeof(BungeeController));
		currentState = ECameraState.eSTATE_FLIGHT;
	}
		
	// Set level finished camera.
	public virtual void SetLevelFinishedCamera (bool success) {
		if(success) { // Game level was completed.
			// Find cage.
			GameObject cageObject = GameObject.Find("cage");
			if(cageObject != null) {
				// Reposition camera.
				Vector3 camPos = cageObject.transform.position;
				camPos.z = mTransform.position.z;
				// The view is centered 150 units right of the cage.
				camPos.x = camPos.x + 150;
				// An empty completion name is passed, so this zoom ends with no callback. The
				// aftermath timer drives what happens next.
				SetAutoZoomInState(camPos, 300, 1, string.Empty);
				
				GameObject[] bungees = GameObject.FindGameObjectsWithTag("Bungee"); // Bungees array.
				
				// More than three bungees stretches the aftermath to 1.5 s each. Six bungees give
				// 9 s. Three or fewer use the fixed delay.
				if(bungees.Length > 3) showLevelFinishedDelay = bungees.Length * 1.5f; // Calculate aftermath delay (Camera).
				else showLevelFinishedDelay = GameUtils.AFTERMATH_DELAY; // Aftermath delay (Camera).
			}
		} else showLevelFinishedDelay = 0; // Finish camera operation.
		showLevelFinishedTimer = 0; // Reset timer.
		currentState = ECameraState.eSTATE_AFTERMATH; // Camera aftermath.
	}
	
	// Show Level Finished.
	public virtual void ShowLevelFinished () {
		gameDirector.EndLevel (); // Stop level.
	}
	
	// On finger began.
	public virtual void OnFingerBegan () {
		// Touching during a coast stops it. Drag then polls the finger directly.
		if(currentState == ECameraState.eSTATE_AUTO_MOVE) currentState = ECameraState.eSTATE_DRAG; // Switch to drag state.
	}
	
	// On finger ended.
	public virtual void OnFingerEnded () {
		if(currentState == ECameraState.eSTATE_DRAG || currentState == ECameraState.eSTATE_AUTO_MOVE) {
			// Check swipe direction.
			if(inputManager.GetLastDragDirection () != 0) { if(currentState == ECameraState.eSTATE_DRAG) swipeDeltaX = Mathf.Sign(inputManager.GetLastDragDirection ()) * Mathf.Abs(dragDeltaX); // Set swipe speed (Drag camera).
															else swipeDeltaX = Mathf.Sign(inputManager.GetLastDragDirection ()) * defaultSwipeSpeed; } // Fixed horizontal swipe speed using default value (Auto move camera).
			else swipeDeltaX = 0;
			// A fresh swipe starts outside any bounce, so the bounce stop in auto-move cannot
			// cancel it.
			isBouncing = false;
			deltaWorldX = swipeDeltaX;
			currentState = ECameraState.eSTATE_AUTO_MOVE;
		}
	}
	
	// Double tap state.
	public virtual void OnDoubleTap () {
		// In flight, a double tap ends the flight while targets remain. Otherwise it toggles the
		// selection view, but only outside tutorial and tips and while the slingshot is neither
		// dragged nor shot.
		if(currentState == ECameraState.eSTATE_FLIGHT && gameDirector.CheckTargetsLeft ()) gameDirector.EndFlight (); // End flight.
		else if(gameManager.gameState != GameManager.GameStates.eSTATE_TUTORIAL && gameManager.gameState != GameManager.GameStates.eSTATE_TIPS && slingshotController.currentState != ESlingshotState.eSTATE_DRAG
				&& slingshotController.currentState != ESlingshotState.eSTATE_SHOT && gameDirector.CheckTargetsLeft ()) ToggleSelectionCamera (); // Switch to selection camera.
	}
	
	// On pinch state.
	public virtual void OnPinch () {
	}
	
	// Main method.
	public virtual void Main () {
	
	}
}
