/*
 * Plays an enemy's death. Entry bursts particles and plays a sound, and the first update notifies
 * listeners. The enemy then fades and falls until it reaches zero alpha, when the explosion starts
 * and the enemy is hidden. Once the explosion stops, or straight away if there is none, the enemy
 * returns to Available. EndState restores full alpha.
 */
using UnityEngine;

public class Enemy01FSMDieState : FSMState {

	public FSMManager m_mgr;
	public Enemy01 m_enemy;

	public ParticleSystem m_particleSystem;
	public ParticleSystem m_explosionSystem;
	private Vector3 m_speed;

	private bool m_isTotallyDead;
	private bool m_isCalledDead;

	public override void StartState() {
		base.StartState();
		m_isTotallyDead = false;
		m_isCalledDead = false;
		m_speed = Vector3.zero;

		m_particleSystem.enableEmission = true;
		m_particleSystem.Emit(5);

		InstanceManager.GetInstance().m_mgrAudio.PlayAudio("enemy_die");
	}

	public override void UpdateState() {
		base.UpdateState();

		// The dead event fires once a death, on the first update.
		if(!m_isCalledDead) {
			m_isCalledDead = true;
			m_enemy.SendDeadHandler();
		}


		if(m_isTotallyDead) {
			if((m_explosionSystem == null) || (m_explosionSystem != null && !m_explosionSystem.isPlaying)) {
				m_mgr.ChangeState((int)Enemy01FSMManager.State.Available);
			}
		}
		else {
			float value = m_enemy.Alpha;
			// Alpha drops by 1 per second, so a fade from 1.0 takes about one second.
			value -= 1f * Time.deltaTime;

			if(value <= 0) {
				value = 0;

				if(m_explosionSystem != null) {
					m_explosionSystem.enableEmission = true;
					m_explosionSystem.Play();

					m_enemy.IsVisible = false;

					InstanceManager.GetInstance().m_mgrAudio.PlayAudio("explosion");
				}

				m_isTotallyDead = true;
			}


			m_enemy.Alpha = value;
			
			Vector3 position = m_enemy.transform.localPosition;
			
			// Velocity grows by ten times gravity each second: with the default -9.81, that is
			// about -98 units per second added every second.
			m_speed += Physics.gravity * Time.deltaTime * 10;
			position.y += m_speed.y * Time.deltaTime;

			m_enemy.transform.localPosition = position;
		}
	}

	public override void EndState() {
		m_enemy.Alpha = 1.0f;

		base.EndState();
	}
}
