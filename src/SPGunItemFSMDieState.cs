/*
 * Ends an item's round. Entry plays the idle animation and, only when HP is at or below zero, sets
 * the gun manager's m_isHitSPGunItem. The first update fires the dead event and, if an explosion
 * system exists, hides the item and plays the explosion (again only when HP is at or below zero).
 * Later updates wait for the explosion to stop, or skip waiting if there is none, then return to
 * Available.
 */
using UnityEngine;

public class SPGunItemFSMDieState : FSMState {

	public FSMManager m_mgr;
	
	public Animation m_animation;

	public SPGunItem m_enemy;
	public ParticleSystem m_explosionSystem;

	private Vector3 m_speed;

	private bool m_isTotallyDead;
	private bool m_isCalledChangeState;

	public override void StartState() {
		base.StartState();
		m_isTotallyDead = false;
		m_isCalledChangeState = false;


		m_animation.Play("idle");

		if(m_enemy.IsDie()) {
			InstanceManager.GetInstance().m_mgrGun.m_isHitSPGunItem = true;
		}
	}

	public override void UpdateState() {
		base.UpdateState();

		if(!m_isCalledChangeState) {
			m_isCalledChangeState = true;
			m_enemy.SendDeadHandler();
		}

		if(m_isTotallyDead) {
			if((m_explosionSystem == null) || (m_explosionSystem != null && !m_explosionSystem.isPlaying)) {
				m_mgr.ChangeState((int)SPGunItemFSMManager.State.Available);
			}
		}
		else {
			if(m_explosionSystem != null) {
				m_isTotallyDead = true;

				if(m_enemy.IsDie()) {
					m_explosionSystem.enableEmission = true;
					m_explosionSystem.Play();
				}

				m_enemy.IsVisible = false;
			}

			m_isTotallyDead = true;
		}
	}

	public override void EndState() {
		m_enemy.Alpha = 1.0f;

		base.EndState();
	}
}
