using UnityEngine;

/// <summary>
/// Instant shots: along a ray at the enemies, or at the player.
/// </summary>
public static class LaserManager {

	public enum TargetType {
		Enemy,
		Player
	}

	private const float RANGE = 10000f;

	public static void AddLaserBullet(TargetType aType, Ray aRay, float aDamage, float aRadius = 0, float aFraze = 0) {
		if (aType == TargetType.Player) {
			InstanceManager.GetInstance().m_mgrGun.Hurt(aDamage);
			return;
		}

		RaycastHit[] hits = aRadius > 0 ? Physics.SphereCastAll(aRay, aRadius, RANGE) : Physics.RaycastAll(aRay, RANGE);
		foreach (RaycastHit hit in hits) {
			Enemy01 enemy = FindLiveEnemy(hit.collider);
			if (enemy == null) {
				continue;
			}
			// SPGunItem takes its hit through the one-argument Hurt; Missile needs the collider.
			if (enemy is SPGunItem) {
				enemy.Hurt(aDamage);
			}
			else {
				enemy.Hurt(aDamage, hit.collider);
			}
			if (aFraze > 0) {
				enemy.Fraze(aFraze);
			}
		}
	}

	public static bool IsTargettedEnemy() {
		Ray ray = CameraManager.GetRay(new Vector2(Screen.width / 2, Screen.height / 2));
		foreach (RaycastHit hit in Physics.RaycastAll(ray, RANGE)) {
			if (FindLiveEnemy(hit.collider) != null) {
				return true;
			}
		}
		return false;
	}

	// The enemy on the collider's object or a parent, when it is shown and alive.
	static Enemy01 FindLiveEnemy(Collider aCollider) {
		for (Transform t = aCollider.transform; t != null; t = t.parent) {
			Enemy01 enemy = t.GetComponent<Enemy01>();
			if (enemy != null) {
				return (enemy.HP > 0 && enemy.IsVisible) ? enemy : null;
			}
		}
		return null;
	}
}
