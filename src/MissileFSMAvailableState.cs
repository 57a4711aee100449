/*
 * An idle state that refills the missile's HP, which a kill sets to 0, and parks it at the default
 * position until it moves again.
 */
using UnityEngine;

public class MissileFSMAvailableState : FSMState {
	
	public Missile m_enemy;

	public override void StartState() {
		base.StartState();
		
		m_enemy.m_hp = m_enemy.m_tuning.m_hp;

		m_enemy.ResetDefaultPosition();
	}
	
	public override void UpdateState() {
		base.UpdateState();
	}
	
	public override void EndState() {
		base.EndState();
	}
}
