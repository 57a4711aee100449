/*
 * A missile enemy built on Enemy01. It flies at the origin, uses MissileFSMManager's state numbers
 * and dies only when its own collider is hit.
 */
using UnityEngine;

public class Missile : Enemy01 {

	public BoxCollider MissileCollider;

	void Awake () {
		m_hp = m_tuning.m_hp;
		Alpha = 1.0f;
		IsVisible = false;

		m_shouldShowOnRadar = false;
		
		// This runs after IsVisible = false, so the object and its children end up active while
		// m_isVisible stays false.
		gameObject.SetActiveRecursively(true);
	}

	void Update () {
	}

	public override void Move() {
		m_manager.ChangeState((int)MissileFSMManager.State.Move);
	}

	public override void Hurt (float aDamage, Collider collider)
	{
		// A hit on MissileCollider destroys the missile at once, whatever the damage. Hits on
		// other colliders do nothing.
		if(collider == MissileCollider) {
			this.m_hp = 0;
			m_manager.ChangeState((int)MissileFSMManager.State.Die);
		}
	}

	public override bool IsAvaviable() {
		return m_manager.GetCurrentState() == (int)MissileFSMManager.State.Available;
	}
}
