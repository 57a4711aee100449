using UnityEngine;

/// <summary>
/// Rays from the main camera through screen points.
/// </summary>
public static class CameraManager {

	public static Ray GetRay(Vector2 aScreenPoint) {
		return Camera.main.ScreenPointToRay(new Vector3(aScreenPoint.x, aScreenPoint.y, 0));
	}
}
