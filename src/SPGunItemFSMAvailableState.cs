/*
 * An idle state that parks the item at the far default position until StartMove moves it again.
 */
using UnityEngine;

public class SPGunItemFSMAvailableState : FSMState {
	
	public SPGunItem m_enemy;
	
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
