/*
 * Entry emits 100 particles and plays the hit sound. Updates keep the enemy here while m_fraze is
 * set, then go to Die if HP is at or below zero, or back to Move otherwise.
 */
using UnityEngine;

public class Enemy01FSMHurtState : FSMState {


	public FSMManager m_mgr;
	public Enemy01 m_enemy;

	public ParticleSystem m_particleSystem;

	public override void StartState() {
		base.StartState();

		m_particleSystem.Emit(100);

		InstanceManager.GetInstance().m_mgrAudio.PlayAudio("enemy_hit");
	}

	public override void UpdateState() {
		if(!m_enemy.m_fraze) {
			if(m_enemy.IsDie()) {
				m_mgr.ChangeState((int)Enemy01FSMManager.State.Die);
			}
			else {
				m_mgr.ChangeState((int)Enemy01FSMManager.State.Move);
			}
		}
	}
	
	public override void EndState() {
	}
}
