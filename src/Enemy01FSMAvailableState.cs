/*
 * An idle state that parks the enemy at its far-off default position until StartMove moves it
 * again.
 */
using UnityEngine;

public class Enemy01FSMAvailableState : FSMState {

	public Enemy01 m_enemy;

	public override void StartState() {
		base.StartState();

		m_enemy.ResetDefaultPosition();
	}

	public override void UpdateState() {
		base.UpdateState();
	}

	public override void EndState() {
		base.EndState();
	}
}
