/*
 * Moves an enemy inside the 500 to 800 ring around the origin with a random sideways and forward
 * velocity. On each update it rolls whether to start a charge, and now and then it picks a new
 * velocity.
 */
using UnityEngine;

public class Enemy01FSMMoveState : FSMState {

	public FSMManager m_mgr;
	public Enemy01 m_enemy;

	private Vector3 m_speed;

	public override void StartState() {
		base.StartState();

		m_speed = GetRandomSpeed();
	}
	
	public override void UpdateState() {
		base.UpdateState();

		HandleMovement();

		if(willAttack()) {
			m_mgr.ChangeState((int)Enemy01FSMManager.State.Charge);
		}
		else {
			// Floats in 1 to 100 fall below 5 about 4% of the time.
			if(Random.Range(1f, 100f) < 5f) {
				m_speed = GetRandomSpeed();
			}
			m_enemy.transform.LookAt(Vector3.zero);
		}
	}

	private bool willAttack() {
		// The integer overload gives 0 to 99, so a chance of 0.3 passes on 0 to 30, which is 31%
		// per update. A chance of 0 still passes 1% of the time.
		return Random.Range(0, 100) <= m_enemy.m_tuning.m_chanceAttack*100;
	}
	
	public override void EndState() {
		base.EndState();
	}

	private Vector3 GetRandomSpeed() {
		// The integer range is 0 to 9: left in 6 of 10 cases, backward in 4 of 10.
		bool bLeft = Random.Range(0, 10) <= 5;
		bool bBackward = Random.Range(0, 10) <= 3;

		Vector3 result = Vector3.zero;
		if(bLeft) {
			result.x = -(Random.Range(m_enemy.m_tuning.m_minSpeed, m_enemy.m_tuning.m_maxSpeed));
		}
		else {
			result.x = Random.Range(m_enemy.m_tuning.m_minSpeed, m_enemy.m_tuning.m_maxSpeed);
		}

		if(bBackward) {
			result.z = -Random.Range(0, m_enemy.m_tuning.m_forwardSpeed);
		}
		else {
			result.z = Random.Range(0, m_enemy.m_tuning.m_forwardSpeed);
		}

		return result;
	}

	private void HandleMovement() {
		Vector3 pos = m_enemy.transform.localPosition;

		Vector3 forward = m_enemy.transform.forward;
		Vector3 right = m_enemy.transform.right;

		Vector3 moveDir = m_speed.x * right + m_speed.z * forward;

		pos += moveDir * Time.deltaTime;

		// A step that would leave the 500 to 800 distance band is dropped, so the enemy stands
		// still for that frame.
		float distance = Vector3.Distance(pos, Vector3.zero);
		if(distance >= Enemy01.nearPlane.z && distance <= Enemy01.farPlane.z) {
			m_enemy.transform.localPosition = pos;
		}
	}
}
