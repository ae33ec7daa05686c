/*
 * Each frame, moves this object to a fixed offset from reference: 50 units to the right and 60
 * units up. Its own z stays as it is.
 */
using UnityEngine;

[AddComponentMenu("BungeesRescue/Logic/Lock Animation Controller")]
[System.Serializable]
public class LockAnimationController : MonoBehaviour 
{
	public Transform reference;
	
	Transform mTransform;
	
	public virtual void Start()
	{
		mTransform = transform;
	}
	
	public virtual void Update()
	{
		// Setting x and y separately gives the same result as setting both at once, because each
		// step reads back the current position.
		float x = reference.position.x + 50;
		Vector3 newPos = mTransform.position;
		newPos.x = x;
		mTransform.position = newPos;
		
		float y = reference.position.y + 60;
		newPos = mTransform.position;
		newPos.y = y;
		mTransform.position = newPos;
	}
	
	
}
