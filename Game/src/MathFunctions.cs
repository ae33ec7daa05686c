using UnityEngine;

[System.Serializable]
public class MathFunctions : MonoBehaviour
{
    // CUT POINT
    public static float ToPrecisionCut(float x, int precision)
    {
        // A negative precision is treated as its positive value, so -2 behaves like 2.
        if (precision<0) precision=Mathf.Abs(precision); // CARE
        // The scale is cast to int, so precisions above 9 overflow the int range.
        int p = (int)Mathf.Pow(10, precision);
        // Floor truncates toward negative infinity: 3.789 at precision 2 gives 3.78, but -3.781
        // gives -3.79.
        return Mathf.Floor(x * p) / p;
    }
    
    // ROUND
    public static float ToPrecisionRound(float x, int precision)
    {
        if (precision<0) precision=Mathf.Abs(precision); // CARE
        int p = (int)Mathf.Pow(10, precision);
        // Mathf.Round rounds halves to the even neighbour, so the result for exact .5 cases may go
        // down.
        return Mathf.Round(x * p) / p;
    }
    
    // Returns distance between angular positions aSrc and aDst.
    public static float DistanceBetween(Vector3 aSrc, Vector3 aDst)
    {
		return (aSrc - aDst).magnitude;
    }
	
	// Returns distance between angular positions aSrc and aDst projected in the XZ-plane.
    public static float DistanceXZBetween(Vector3 aSrc, Vector3 aDst)
    {
        Vector3 toDst  = aSrc - aDst;
        
		toDst.y = 0f;
		
        return toDst.magnitude;
    }
	
		
	
	// Returns true if the distance between angular positions aSrc and aDst is less than the indicated threshold.
	public static bool WithinDistance(Vector3 aSrc, Vector3 aDst, float aDistance)
	{
		Vector3 diff = aDst - aSrc;
		float distSq = Vector3.Dot(diff, diff);
		// Compares squared lengths to avoid a square root; a distance exactly equal to the
		// threshold returns false.
		return !(distSq >= aDistance * aDistance);
	}
	
	// Returns true if the distance between angular positions aSrc and aDst is less than the indicated threshold projected in XZ-plane.
	public static bool WithinDistanceXZ(Vector3 aSrc, Vector3 aDst, float aDistance)
	{
		Vector3 diff = aDst - aSrc;
		diff.y = 0f;
		float distSq = Vector3.Dot(diff, diff);
		return !(distSq >= aDistance * aDistance);
	}
	
	// Returns true if the distance between angular positions aSrc and aDst is less than the indicated threshold projected in XY-plane.
	public static bool WithinDistanceXY(Vector3 aSrc, Vector3 aDst, float aDistance)
	{
		Vector3 diff = aDst - aSrc;
		diff.z = 0f;
		float distSq = Vector3.Dot(diff, diff);
		return !(distSq >= aDistance * aDistance);
	}
	
	// Returns true if the distance between angular positions aSrc and aDst is less than the indicated threshold.
	public static bool WithinDistance2D(Vector2 aSrc, Vector2 aDst, float aDistance)
	{
		Vector2 diff = aDst - aSrc;
		float distSq = Vector2.Dot(diff, diff);
		return !(distSq >= aDistance * aDistance);
	}
	
	
	// Returns true if POint is inside the Box given by both points in space
	public static bool IsInside2D( Vector2 p, Vector2 t1, Vector2 t2)
	{
		// Assumes t1 is the lower-left and t2 the upper-right corner; swapped corners make every
		// point fall outside.
		return (p.x>=t1.x) && (p.x <= t2.x) && (p.y>=t1.y) && (p.y <= t2.y);
	}

	// Calling Vector3.Slerp with constant speed (fixed angle delta) requires caller to provide time variable to
	// iterpolating function to ensure speed stays the same regardless of current arc length, which is much not as useful.
	// This function tries to keep speed constant for the caller.
	public static Vector3 ConstantSlerp( Vector3 from, Vector3 to, float angle)
	{
		// Scales the step by the current arc so each call turns about the given angle in degrees;
		// t is capped at 1 so the last step lands on to.
		float t = Mathf.Min(1, angle / Vector3.Angle(from, to));
		return Vector3.Slerp(from, to, t);
	}

	// This is an orthogonal projection, not a perspective projection!
	// "I really need to find the vector rejection of v onto normal" is the more specific question.
	public static Vector3 ProjectOntoPlane (Vector3 v, Vector3 normal)
	{
		return v - Vector3.Project(v, normal);
	}
	
	
	public static float EaseIn(float from, float dest, ref float val, float duration)
	{
	    // The value comes from val before it is advanced; the caller gets the advanced val back.
	    float result = from + (dest-from)*val;
	    
	    // The slope grows from 0.5 at val 0 to 1.5 at val 1, which gives the ease-in shape.
	    float tang = 2.0f * val + (1-val*2.0f)*0.5f;
	    
	    val+= Time.deltaTime * (Mathf.Abs(dest-from)/duration) * tang;
	    
	    return result;
	    
	}
	
	public static float EaseOut(float from, float dest, ref float val, float duration)
	{
	    float result = from + (dest-from)*val;
	    
	    // The slope falls from 1.5 at val 0 to 0.5 at val 1, which gives the ease-out shape.
	    float tang = 2.0f - 2.0f * val + (val*2.0f-1)*0.5f;
	    
	    val+= Time.deltaTime * (Mathf.Abs(dest-from)/duration) * tang;
	    
	    return result;
	    
	}
}
