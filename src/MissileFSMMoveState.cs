/*
 * Flies a missile toward the origin at m_forwardSpeed, with random sideways and vertical drift,
 * always facing the origin. Within 80 units it damages the player and switches to Die. Each time
 * the idle animation finishes, it restarts the animation and picks a new drift.
 */
using UnityEngine;

public class MissileFSMMoveState : FSMState {

	public FSMManager m_mgr;

	public Animation m_animation;

	public Missile m_enemy;
	
	private Vector3 m_speed;
	
	public override void StartState() {
		base.StartState();


		
		m_animation.Play("idle");

		m_speed = GetRandomSpeed();
	}
	
	public override void UpdateState() {
		base.UpdateState();
		
		Vector3 pos = m_enemy.transform.localPosition;
		float distance = Vector3.Distance(pos, Vector3.zero);
		
		if(distance < 80) {
			LaserManager.AddLaserBullet(LaserManager.TargetType.Player, default(Ray), m_enemy.m_tuning.m_damage);
			m_mgr.ChangeState((int)MissileFSMManager.State.Die);
		}
		else {
			HandleMovement();
		}

		if(!m_animation.isPlaying) {
			m_animation.Play("idle");
			m_speed = GetRandomSpeed();
		}
		
		m_enemy.transform.LookAt(Vector3.zero);
	}
	
	public override void EndState() {
		base.EndState();
	}
	
	private Vector3 GetRandomSpeed() {
		bool bLeft = Random.Range(0, 10) <= 5;
		bool bDown = Random.Range(0, 10) <= 5;

		// The sideways range runs from min*10 to max*10. Example: 5 and 10 give 50 to 100.

		Vector3 result = Vector3.zero;
		if(bLeft) {
			result.x = -(Random.Range(m_enemy.m_tuning.m_minSpeed * 10, m_enemy.m_tuning.m_maxSpeed * 10));
		}
		else {
			result.x = Random.Range(m_enemy.m_tuning.m_minSpeed * 10, m_enemy.m_tuning.m_maxSpeed * 10);
		}

		if(!GameManager.GetInstance().m_isVuforiaMode) {
			// The integer overload gives a vertical speed of 10 to 19, negated in 6 of 10 cases.
			// In Vuforia mode y stays 0, so the missile keeps its height.
			result.y = Random.Range(10, 20);

			if(bDown) {
				result.y = -result.y;
			}
		}
		
		return result;
	}
	
	private void HandleMovement() {
		Vector3 pos = m_enemy.transform.localPosition;
		
		// Movement here has no distance band. Ignoring drift, a missile starting at 800 with speed
		// 50 reaches the 80-unit trigger after (800-80)/50 = 14.4 s.
		Vector3 forward = m_enemy.transform.forward * m_enemy.m_tuning.m_forwardSpeed;
		Vector3 right = m_enemy.transform.right;
		
		Vector3 moveDir = forward + ( m_speed.x * right  ) + (Vector3.up * m_speed.y);
		
		pos += moveDir * Time.deltaTime;

		m_enemy.transform.localPosition = pos;
	}
}
