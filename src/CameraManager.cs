// Rays from the main camera through screen points.
using UnityEngine;

public static class CameraManager {

	public static Ray GetRay(Vector2 aScreenPoint) {
		return Camera.main.ScreenPointToRay(new Vector3(aScreenPoint.x, aScreenPoint.y, 0));
	}
}
