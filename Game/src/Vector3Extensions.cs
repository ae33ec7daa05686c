using UnityEngine;

/// <summary>
/// Vector3.Change(x: ..., y: ...) returns the vector with the named parts replaced and the others
/// kept.
/// </summary>
public static class Vector3Extensions
{
	public static Vector3 Change(this Vector3 vector, float? x = null, float? y = null)
	{
		if (x.HasValue)
			vector.x = x.Value;
		if (y.HasValue)
			vector.y = y.Value;
		return vector;
	}
}
