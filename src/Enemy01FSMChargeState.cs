/*
 * A wind-up before an attack. It emits particles from entry, switches to Attack once m_chargeTime
 * seconds have passed (2 by default), and turns emission off when it leaves.
 */
using UnityEngine;

public class Enemy01FSMChargeState : FSMState {

	public FSMManager m_mgr;
	public Enemy01 m_enemy;

	public ParticleSystem m_system;

	private float m_time;

	public override void StartState() {
		base.StartState();

		m_system.enableEmission = true;
		m_system.Play();

		m_time = Time.time;
	}

	public override void UpdateState() {
		base.UpdateState();

		if(Time.time - m_time >= m_enemy.m_tuning.m_chargeTime) {
			m_mgr.ChangeState((int)Enemy01FSMManager.State.Attack);
		}
	}
	
	public override void EndState() {
		base.EndState();

		m_system.enableEmission = false;
		m_system.Stop();
	}
}
