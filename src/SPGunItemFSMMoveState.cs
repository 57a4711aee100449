/*
 * Move state of an item's state machine. On entry it plays idle, picks a random sideways speed
 * (plus a vertical one outside Vuforia mode) and starts a lifetime timer. Each update moves the
 * item, picks a new speed whenever the animation stops, and switches the manager to Die once the
 * lifetime elapses; the item then turns to face the origin.
 */
using UnityEngine;

public class SPGunItemFSMMoveState : FSMState {

	public FSMManager m_mgr;

	public Animation m_animation;

	public SPGunItem m_enemy;

	private Vector3 m_speed;

	private float m_startTime;
	private float m_liveDuration = 10.0f;
	
	public override void StartState()
	{
		base.StartState();

		m_animation.Play("idle");


		m_speed = GetRandomSpeed();

		// Lifetime is 10 seconds when the hardware gun flag is set, otherwise 4 seconds.
		if( GameManager.m_isHardwareGun )
		{
			m_liveDuration = 10.0f;
		}
		else
		{
			m_liveDuration = 4.0f;
		}
		m_startTime = Time.time;
	}
	

	public override void UpdateState()
	{
		base.UpdateState();


		if(Time.time - m_startTime >= m_liveDuration )
		{
			m_mgr.ChangeState((int)SPGunItemFSMManager.State.Die);
		}
		else
		{
			HandleMovement();
			
			
			if (!m_animation.isPlaying)
			{
				m_animation.Play("idle");
				m_speed = GetRandomSpeed();
			}
		}
		
		m_enemy.transform.LookAt(Vector3.zero);
	}
	
	public override void EndState()
	{
		base.EndState();
	}

	Vector3 GetRandomSpeed()
	{
		// Integer Random.Range excludes the maximum, giving 0 to 9, so "<= 5" holds for 6 of 10
		// values: a 60% chance of moving left, and of moving down.
		bool bLeft = Random.Range(0, 10) <= 5;
		bool bUp = Random.Range(0, 10) <= 5;
		Vector3 newSpeed = Vector3.zero;
		
		if (bLeft)
		{
			// With default tuning (min 5, max 10) this is Random.Range(50, 100).
			newSpeed.x = -Random.Range(m_enemy.m_tuning.m_minSpeed * 10, m_enemy.m_tuning.m_maxSpeed * 10);
		}
		else
		{
			newSpeed.x = Random.Range(m_enemy.m_tuning.m_minSpeed * 10, m_enemy.m_tuning.m_maxSpeed * 10);
		}

		
		if( !GameManager.GetInstance().m_isVuforiaMode)
		{
			// The integer range yields 10 to 19.
			newSpeed.y = Random.Range(10, 20);
			if (bUp)
			{
				newSpeed.y = -newSpeed.y;
			}
		}
		
		
		return newSpeed;
	}
	
	Vector3 HandleConstraints(Vector3 aPos)
	{
		if( !GameManager.GetInstance().m_isVuforiaMode)
		{
			if (aPos.y > Enemy01.nearPlane.y)
			{
				aPos.y = Enemy01.nearPlane.y;
			}
			
			if (aPos.y < -Enemy01.nearPlane.y)
			{
				aPos.y = -Enemy01.nearPlane.y;
			}
		}
		
		return aPos;
	}
	
	void HandleMovement()
	{
		Vector3 enemyPos = m_enemy.transform.localPosition;
		Vector3 forwardDir = m_enemy.transform.forward * m_enemy.m_tuning.m_forwardSpeed;
		Vector3 rightDir = m_enemy.transform.right;
		Vector3 moveDir = Vector3.zero;
		
		float distance = Vector3.Distance(enemyPos, Vector3.zero);
		// Within nearPlane.z of the origin the forward component is dropped, so the item only
		// drifts sideways and vertically.
		if (distance <= Enemy01.nearPlane.z)
		{
			moveDir = (m_speed.x * rightDir) +
				(Vector3.up * m_speed.y);

		}
		else
		{
			moveDir = forwardDir +
				(m_speed.x * rightDir) +
					(Vector3.up * m_speed.y);
		}
		enemyPos += moveDir * Time.deltaTime;
		
		// Outside Vuforia mode this keeps y between -nearPlane.y and nearPlane.y.
		enemyPos = HandleConstraints(enemyPos);
		m_enemy.transform.localPosition = enemyPos;
	}
	
}
