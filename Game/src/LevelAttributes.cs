/*
 * Surrounds a level's bounds rectangle with four trigger colliders, one on each side, kept under a
 * child object called Level Boundaries. Each collider is colliderThickness deep and sits just
 * outside its edge. The left and right colliders are stretched past the top and bottom so the
 * corners are covered. Awake also stores the x centers of the side colliders for other code to
 * read. GetInstance caches the component found on the GameDirector object, and OnDisable clears
 * that cache.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Level Attributes")]
[System.Serializable]
public class LevelAttributes : MonoBehaviour {
	
    [System.NonSerialized]
    static private LevelAttributes instance;
	/// <summary>
	/// The rectangle's edges are used directly as collider centers in each boundary object's own
	/// space.
	/// </summary>
	public Rect bounds;
	public float colliderThickness = 10.0f;
	public float leftBoundaryPosX;
	public float rightBoundaryPosX;
	public int MAX_TIME_BONUS = 80000;
	
	Color sceneViewDisplayColor = new Color(0.9f,0.1f,0.1f,0.9f);
	
	public virtual void Awake () 
	{
		GameObject boundariesContainer = new GameObject("Level Boundaries");
		boundariesContainer.transform.parent = this.transform;
		
		GameObject leftBoundary = new GameObject("Left Boundary");
		leftBoundary.transform.parent = boundariesContainer.transform;
		BoxCollider boundaryCollider = leftBoundary.AddComponent(typeof(BoxCollider)) as BoxCollider;
		
		// Example with bounds (0, 0, 100, 200) and thickness 10: the left collider has size (10,
		// 220, 10) and center (-5, 100, 0). Its inner face lies exactly on the left edge.
		boundaryCollider.size = new Vector3(colliderThickness,bounds.height+colliderThickness*2,colliderThickness);
		boundaryCollider.center = new Vector3(bounds.xMin-(colliderThickness*0.5f),bounds.y+(bounds.height*0.5f),0);
		// As triggers, the boundaries report objects passing through them without blocking them.
		boundaryCollider.isTrigger = true;
		
		GameObject rigthBoundary = new GameObject("Right Boundary");
		rigthBoundary.transform.parent = boundariesContainer.transform;
		boundaryCollider = rigthBoundary.AddComponent(typeof(BoxCollider)) as BoxCollider;
		
		boundaryCollider.size = new Vector3(colliderThickness,bounds.height+colliderThickness*2,colliderThickness);
		// With the same example, the right collider's center is at x 105.
		boundaryCollider.center = new Vector3(bounds.xMax+(colliderThickness*0.5f),bounds.y+(bounds.height*0.5f),0);
		boundaryCollider.isTrigger = true;
		
		GameObject topBoundary = new GameObject("Top Boundary");
		topBoundary.transform.parent = boundariesContainer.transform;
		boundaryCollider = topBoundary.AddComponent(typeof(BoxCollider)) as BoxCollider;
		
		boundaryCollider.size = new Vector3(bounds.width+colliderThickness*2,colliderThickness,colliderThickness);
		// With the same example, the top collider has size (120, 10, 10) and center (50, 205, 0).
		boundaryCollider.center = new Vector3(bounds.x+(bounds.width*0.5f),bounds.yMax+(colliderThickness*0.5f),0);
		boundaryCollider.isTrigger = true;
		
		GameObject bottomBoundary = new GameObject("Bottom Boundary");
		bottomBoundary.transform.parent = boundariesContainer.transform;
		boundaryCollider = bottomBoundary.AddComponent(typeof(BoxCollider)) as BoxCollider;
		
		boundaryCollider.size = new Vector3(bounds.width+colliderThickness*2,colliderThickness,colliderThickness);
        // With the same example, the bottom collider's center is (50, -5, 0).
        boundaryCollider.center = new Vector3(bounds.x + (bounds.width * 0.5f), bounds.yMin-(colliderThickness*0.5f), 0);
        boundaryCollider.isTrigger = true;
		
		Vector3 containerPosition = boundariesContainer.transform.localPosition;
		// Only z changes, moving the whole container back by half the thickness. Its x and y stay
		// where they were.
		containerPosition.z = - colliderThickness*0.5f;
		boundariesContainer.transform.localPosition = containerPosition;
		
        // These equal the side colliders' center x values, -5 and 105 in the example, not the
        // edges of the rectangle.
        leftBoundaryPosX = bounds.xMin-(colliderThickness*0.5f);
        rightBoundaryPosX = bounds.xMax+(colliderThickness*0.5f);
	}
	
	static public LevelAttributes GetInstance()
    {
        // The bool check on the object catches a destroyed component that is not C# null.
        if (instance == null || !instance)
		{
			instance = GameObject.Find("GameDirector").GetComponent(typeof(LevelAttributes)) as LevelAttributes;
			
			if (instance == null || !instance)
			{
				Debug.LogError("There needs to be one active LevelAttributes script on a GameObject in your scene.");
				instance = GameObject.Find("GameDirector").AddComponent(typeof(LevelAttributes)) as LevelAttributes;
			}
		}

        return instance;
    }
 	
	public virtual void OnDisable () 
	{
		// Clearing the cache makes the next GetInstance look the component up again instead of
		// returning a disabled one.
		instance = null;
	}
 
     public virtual void OnDrawGizmos()
	{
		Gizmos.color = sceneViewDisplayColor;
		
  		// The outline is drawn straight from the bounds values at z 0 and does not follow the
  		// object's transform.
  		Vector3 topLeft		= new Vector3(bounds.xMin, bounds.yMax, 0);
		Vector3 bottomLeft 	= new Vector3(bounds.xMin, bounds.yMin, 0);
		Vector3 topRight 	= new Vector3(bounds.xMax, bounds.yMax, 0);
		Vector3 bottomRight = new Vector3(bounds.xMax, bounds.yMin, 0);
		
		Gizmos.DrawLine (topLeft,bottomLeft);
		Gizmos.DrawLine (bottomLeft,bottomRight);
		Gizmos.DrawLine (bottomRight,topRight);
		Gizmos.DrawLine (topRight,topLeft);
	}
}
