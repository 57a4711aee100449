/*
 * A shootable item built on Enemy01 that dies at once on any hit it accepts. The Die value it
 * uses, 4, matches SPGunItemFSMManager.State.Die.
 */
using UnityEngine;

public class SPGunItem : Enemy01 {

	void Awake () {
		m_hp = m_tuning.m_hp;
		Alpha = 1.0f;
		IsVisible = false;

		m_shouldShowOnRadar = false;
	}

	void Update () {

	}

	public override void Hurt (float aDamage)
	{
		if(m_manager.GetCurrentState() != (int)Enemy01FSMManager.State.Die) {
			m_hp = 0;
			m_manager.ChangeState((int)Enemy01FSMManager.State.Die);
		}
	}
}
