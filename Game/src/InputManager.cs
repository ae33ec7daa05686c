/*
 * Turns raw touches into game input while the game is playing or showing tips. With one finger,
 * each touch phase calls a handler that records positions and sends finger messages to the main
 * camera, the GameDirector and whatever object the touch ray hits. Tap and double-tap messages go
 * out after that. With two fingers, opposing finger movement adds to a pinch speed that decays
 * every frame. Other scripts read the results through the getters, and GetInstance finds the
 * component on the GameDirector object or adds it there.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Input/Input Manager")]
[System.Serializable]
public class InputManager : MonoBehaviour
{
	GameManager gameManager;
	
	[System.NonSerialized]	
    static private InputManager instance;
	[System.NonSerialized]
	public	static float SWIPE_MIN_DELTA = 25.0f;
	
	private Camera 		currentCamera;
	private GameDirector gameDirector;
	
	/// <summary>
	/// Equals the previous world x minus the current world x of the finger. It is set on each move
	/// and reset to 0 when the finger rests, lifts or is cancelled.
	/// </summary>
	private float worldDeltaX;
	
	private Vector2 lastKnownPosition = Vector2.zero;
	private Vector3 lastKnownWorldPosition = Vector3.zero;
	private Vector3 currentWorldPosition = Vector3.zero;
	
	private float lastDragDirection = 1.0f;
	
	/// <summary>
	/// Makes sure OnDoubleTap is sent only once for each double tap, even though tapCount stays 2
	/// for the rest of that touch.
	/// </summary>
	private bool madeDoubleTap;
	
	//Flick variables
	private float startTime;
	private Vector2 startPosition = Vector2.zero;
	private bool  couldBeSwipe;
	
	//Pinch variables
	bool doingPinch = false;
	float minSwipeDist = 25.0f;
	float maxSwipeTime = 5.0f;
	
	//Two fingers gesture
	Touch fingerTouch0;
	Touch fingerTouch1;
	
	/// <summary>
	/// Measured in screen pixels between the two touch positions. The last value is kept from one
	/// frame to the next so the change in distance can be measured.
	/// </summary>
	float f0f1Distance;
	float lastf0f1Distance;
	float pinchSpeed;
	float pinchRatio = 8.0f;
	/// <summary>
	/// The distance must change by more than this many pixels in a frame to count toward pinch
	/// speed.
	/// </summary>
	float pinchDeltaThreshold = 2.0f;
	float deadZone = 50.0f;
	
	//FingerOvers
	private Ray ray;
	private RaycastHit rayCastHit;
	
	//Events
    public virtual void Start () 
	{
		gameManager = GameManager.GetInstance();
    	currentCamera = Camera.main;
		gameDirector = GameObject.Find("GameDirector").GetComponent(typeof(GameDirector)) as GameDirector;
    }
 
    public virtual void Update() 
	{
		// Touch counts other than one or two are ignored, but pinch speed still decays in those
		// frames.
		if(gameManager.gameState == GameManager.GameStates.eSTATE_PLAYING || gameManager.gameState == GameManager.GameStates.eSTATE_TIPS)
		{
			int fingerCount = Input.touchCount;
			
			if (fingerCount == 1)
				HandleOneFingerGestures ();
			else if (fingerCount == 2)
				HandleTwoFingersGestures ();
			
			// At 30 frames per second the factor is about 1 - 0.033 * 5 = 0.83, so pinch speed
			// falls to roughly half in four frames once the fingers stop.
			pinchSpeed *= 1.0f - (Time.deltaTime * 5.0f);
		}
    }
	
	public virtual void HandleOneFingerGestures()
	{
		fingerTouch0 = Input.GetTouch (0);
		
		switch (fingerTouch0.phase) 
		{
			case TouchPhase.Began :
				HandleBegan ();
			break;
			case TouchPhase.Moved :
				HandleMoved ();
			break;
			case TouchPhase.Stationary :
				HandleStationary ();
			break;
			case TouchPhase.Ended :
				HandleEnded ();
			break;
			case TouchPhase.Canceled :
				HandleCanceled ();
			break;
		}
		
		// The switch above has already sent OnFingerEnded by this point, so receivers get that
		// message before OnTap.
		if (fingerTouch0.tapCount == 1 && fingerTouch0.phase == TouchPhase.Ended) {
			
			gameDirector.SendMessage ("OnTap", SendMessageOptions.RequireReceiver);
		}
		
		// The first frame that reports tapCount 2 sends the double tap. The flag clears again on a
		// Began, Ended or Canceled phase of a touch that still has tapCount 2.
		if (fingerTouch0.tapCount == 2 && !madeDoubleTap)
		{
			madeDoubleTap = true;
			currentCamera.SendMessage ("OnDoubleTap", SendMessageOptions.RequireReceiver);
		}
		else if (fingerTouch0.tapCount == 2)
		{
			if
			( fingerTouch0.phase == TouchPhase.Began || 
			  fingerTouch0.phase == TouchPhase.Ended ||
			  fingerTouch0.phase == TouchPhase.Canceled
			)
				madeDoubleTap = false;
		}
	}
	
	public virtual void HandleBegan()
	{
		// Sets the drag start point, so the first HandleMoved measures from where the finger
		// landed.
		lastKnownPosition = fingerTouch0.position;
		
		couldBeSwipe = true;
		startPosition = fingerTouch0.position;
		startTime = Time.time;

		// The camera gets no touch argument here, unlike the GameDirector. With RequireReceiver, a
		// missing handler on either object logs an error.
		currentCamera.SendMessage ("OnFingerBegan", SendMessageOptions.RequireReceiver);
		gameDirector.SendMessage ("OnFingerBegan", fingerTouch0, SendMessageOptions.RequireReceiver);
		
		ray = currentCamera.ScreenPointToRay(fingerTouch0.position);
		// Only the first collider within MAX_RAY_DIST gets the message. Objects without a handler
		// are skipped quietly.
		if(Physics.Raycast(ray, out rayCastHit, GameUtils.MAX_RAY_DIST))
		{
			GameObject target = rayCastHit.collider.gameObject;
			target.SendMessage("OnFingerBegan", fingerTouch0, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public virtual void HandleMoved()
	{
		
		// Both screen points are converted with z 0. For example, a last world x of 12 and a
		// current world x of 10 give a worldDeltaX of 2.
		lastKnownWorldPosition = currentCamera.ScreenToWorldPoint(lastKnownPosition);
		currentWorldPosition = currentCamera.ScreenToWorldPoint(fingerTouch0.position);
		
		//Get the delta from last know world position and calculate with the new one
		worldDeltaX = lastKnownWorldPosition.x - currentWorldPosition.x;
		
		lastDragDirection = lastKnownPosition.x - Input.mousePosition.x;
		// Updated last, so the next move measures from this frame's position rather than from
		// where the touch began.
		lastKnownPosition = fingerTouch0.position;
	}
	
	public virtual void HandleStationary()
	{
		// Resting the finger reports no movement and rules the touch out as a swipe.
		worldDeltaX = 0;
		couldBeSwipe = false;
	}
	
	public virtual void HandleEnded()
	{
		// The end of the second tap of a double tap sends no finger-ended messages. Only the
		// double-tap path handles it.
		if (fingerTouch0.tapCount < 2)
		{
			lastDragDirection = lastKnownPosition.x - Input.mousePosition.x;
			worldDeltaX = 0;
			currentCamera.SendMessage ("OnFingerEnded", fingerTouch0, SendMessageOptions.RequireReceiver);
			gameDirector.SendMessage ("OnFingerEnded", fingerTouch0, SendMessageOptions.RequireReceiver);
			
			ray = currentCamera.ScreenPointToRay(fingerTouch0.position);
			if(Physics.Raycast(ray, out rayCastHit, GameUtils.MAX_RAY_DIST))
			{
				GameObject target = rayCastHit.collider.gameObject;
				target.SendMessage("OnFingerEnded", fingerTouch0, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	public virtual void HandleCanceled()
	{
		// A cancelled touch notifies the GameDirector and the hit object but, unlike the end of a
		// touch, not the camera.
		if (fingerTouch0.tapCount < 2)
		{
			worldDeltaX = 0;
			gameDirector.SendMessage ("OnFingerCanceled", fingerTouch0, SendMessageOptions.RequireReceiver);
			
			ray = currentCamera.ScreenPointToRay(fingerTouch0.position);
			if(Physics.Raycast(ray, out rayCastHit, GameUtils.MAX_RAY_DIST))
			{
				GameObject target = rayCastHit.collider.gameObject;
				target.SendMessage("OnFingerCanceled", fingerTouch0, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
		
	public virtual void HandleTwoFingersGestures()
	{
        // The zooming speeds up, depending on how fast you spread your fingers.
        fingerTouch0 = Input.GetTouch (0);
		fingerTouch1 = Input.GetTouch (1);

        // Vector3 representations (= float[3], actually) easy to use with
        // Vector3 functions like e.g. Vector3.Dot() or Vector3.Distance()
        Vector3 touch0PositionV3 = new Vector3 (fingerTouch0.position.x, fingerTouch0.position.y, 0);
        Vector3 touch1PositionV3 = new Vector3 (fingerTouch1.position.x, fingerTouch1.position.y, 0);
        Vector3 fingerDelta0V3 = new Vector3 (fingerTouch0.deltaPosition.x, fingerTouch0.deltaPosition.y, 0);
        Vector3 fingerDelta1V3 = new Vector3 (fingerTouch1.deltaPosition.x, fingerTouch1.deltaPosition.y, 0);
 
        // Calculate new distance between fingers.
        f0f1Distance = Vector3.Distance (fingerTouch0.position, fingerTouch1.position);
 
        // Did both fingers move?
		if (fingerTouch0.phase == TouchPhase.Moved && fingerTouch1.phase == TouchPhase.Moved) 
		{
			if(!doingPinch)
				doingPinch = true;
			
			// Yes both fingers moved, check directions
			Vector3 fingerMoveDir0 = fingerDelta0V3.normalized;
			Vector3 fingerMoveDir1 = fingerDelta1V3.normalized;
			float dotDir0Dir1 = Vector3.Dot (fingerMoveDir0, fingerMoveDir1);
			// A dot product below -0.7 means the two movement directions are more than about 134
			// degrees apart, so the fingers are moving roughly against each other.
			if (dotDir0Dir1 < (-0.7f)) 
			{
				// Fingers moved into different direction, meaning they are 'spreading'
				// or 'pinching' with each other. Next: how strong or fast?
				float f0f1DistanceDelta = f0f1Distance - lastf0f1Distance;
 
				// Example at 30 frames per second: the distance goes from 200 to 205, a change of
				// 5, which is above 2, so pinch speed gains 5 * 0.033 * 8 ≈ 1.33. Spreading the
				// fingers adds a positive amount and pinching adds a negative one.
				if (Mathf.Abs (f0f1DistanceDelta) > pinchDeltaThreshold)
				{
					if (f0f1Distance > lastf0f1Distance)
						pinchSpeed += (f0f1DistanceDelta) * Time.deltaTime * pinchRatio;
					else if (f0f1Distance < lastf0f1Distance)
						pinchSpeed += (f0f1DistanceDelta) * Time.deltaTime * pinchRatio;
				}
			}
		}
		else if(doingPinch)
			doingPinch = false;
		
		// This is stored on every two-finger frame, including the frame the second finger begins.
		// A gesture's first Moved frame therefore usually compares against its own starting
		// distance.
		lastf0f1Distance = f0f1Distance;
	}
	
	static public InputManager GetInstance()
    {        
		// The bool check on the object also catches a destroyed component that is not C# null.
		if (instance == null || !instance)
		{
			instance = GameObject.Find("GameDirector").GetComponent(typeof(InputManager)) as InputManager;
			if (instance == null || !instance)
			{
				Debug.LogError("There needs to be one active InputManager script on a GameObject in your scene.");
				// After logging the error, the component is added to the GameDirector object so
				// callers still get an instance. Find needs an object with that exact name to
				// exist.
				instance = GameObject.Find("GameDirector").AddComponent(typeof(InputManager)) as InputManager;
			}
		}

        return instance;
    }
	
	public virtual Vector2 GetScreenPosition() { return lastKnownPosition; }
	/// <summary>
	/// Changes only in HandleMoved, so it keeps the last dragged position after the finger lifts.
	/// </summary>
	public virtual Vector3 GetWorldPosition() { return currentWorldPosition; }
	public virtual float GetWorldDeltaX () { return worldDeltaX; }
	public virtual float GetLastDragDirection() { return lastDragDirection; }
	/// <summary>
	/// Positive while spreading and negative while pinching, fading toward zero between gestures.
	/// </summary>
	public virtual float GetPinchSpeed () { return pinchSpeed; }
	public virtual bool IsDoingPinch() { return doingPinch; }
 
    public virtual void OnDrawGizmos() { Gizmos.DrawIcon(this.transform.position, "input.png"); }
}
