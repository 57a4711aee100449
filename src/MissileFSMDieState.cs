/*
 * Entry starts the explosion and its sound. Once the explosion reports that it is playing, the
 * missile is hidden, sent to Available, and the dead event fires.
 */
using UnityEngine;

public class MissileFSMDieState : FSMState {

	public Missile m_enemy;

	public FSMManager m_mgr;
	public ParticleSystem m_explosionSystem;

	public override void StartState() {
		base.StartState();

		m_explosionSystem.enableEmission = true;
		m_explosionSystem.Play();


		InstanceManager.GetInstance().m_mgrAudio.PlayAudio("explosion");
	}
	
	public override void UpdateState() {
		base.UpdateState();



		if(m_explosionSystem.isPlaying) {
			m_enemy.IsVisible = false;
			m_mgr.ChangeState((int)MissileFSMManager.State.Available);

			m_enemy.SendDeadHandler();
		}

	}
	
	public override void EndState() {
		base.EndState();
	}
}
