/*
 * Fires one enemy shot. The particle effect plays while the state is active. The first update
 * sends the enemy back to Move and queues a laser at the player with the tuning's damage.
 */
using UnityEngine;

public class Enemy01FSMAttackState : FSMState {

	public FSMManager m_mgr;
	public Enemy01 m_enemy;

	public ParticleSystem m_system;

	public override void StartState() {
		base.StartState();

		m_system.Play();
	}
	
	public override void UpdateState() {
		m_mgr.ChangeState((int)Enemy01FSMManager.State.Move);

		LaserManager.AddLaserBullet(LaserManager.TargetType.Player, default(Ray), m_enemy.m_tuning.m_damage);
	}
	
	public override void EndState() {
		m_system.Stop();
	}
}
