/*
 * Holds an enemy's health, visibility, fade value and freeze timer. Its life runs through an
 * FSMManager whose state objects read and change these fields. StartMove shows the enemy, places
 * it and enters Move. Hurt leads into the Hurt state and adds score. The Die state calls
 * SendDeadHandler to notify listeners. Subclasses override Move, Hurt or IsAvaviable to map onto
 * their own state numbers.
 */
using UnityEngine;

public class Enemy01 : MonoBehaviour {

	public delegate void OnEnemyDead(Enemy01 anEnemy);
	public event OnEnemyDead OnEnemyDeadHandler;

	public delegate void OnEnemyHurt(Enemy01 anEnemy);
	public event OnEnemyHurt OnEnemyHurtHandler;

	public Enemy01Tuning m_tuning;

	public FSMManager m_manager;

	public float m_hp;

	protected float m_alpha;

	protected bool m_isVisible;

	public bool m_shouldShowOnRadar = true;

	/// <summary>
	/// These are the distance bounds: z values 500 and 800 act as the near and far distances from
	/// the origin, and farPlane also gives the spawn radius.
	/// </summary>
	public static Vector3 farPlane = new Vector3(800, 0, 800);
	public static Vector3 nearPlane = new Vector3(0, 20, 500);

	public Profile m_profile;
	public bool m_shouldLockWithoutGun;

	public bool m_fraze;
	public float m_frazeTime;

	void Awake () {
		m_hp = m_tuning.m_hp;
		Alpha = 1.0f;
		IsVisible = false;

		m_shouldShowOnRadar = true;
	}

	public void PauseFSM() {
		m_manager.Pause();
	}

	public void ResumeFSM() {
		m_manager.Resume();
	}


	void Update () {
		// Counts the freeze down every frame. Once it reaches zero the flag clears, and the Hurt
		// state can move on.
		if(m_frazeTime > 0) {
			m_frazeTime -= Time.deltaTime;
		}
		else {
			m_fraze = false;
			m_frazeTime = 0;
		}

	}

	public float HP {
		get {
			return m_hp;
		}
	}

	public void StartMove() {
		IsVisible = true;

		GeneratePosition();
		Move();
	}

	public void StartMove(Vector3 pos) {
		IsVisible = true;

		transform.localPosition = pos;
		transform.LookAt(Vector3.zero);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);

		Move();
	}

	public virtual void Move() {
		m_manager.ChangeState((int)Enemy01FSMManager.State.Move);
	}

	public void SetPosition(Vector3 position) {
		Position(position);
	}

	public void Fraze(float frazeTime) {
		m_fraze = true;
		m_frazeTime = frazeTime;
	}
	public virtual void Hurt (float aDamage)
	{
		// Hits during the Die state are ignored, so a dying enemy earns no further score.
		if(m_manager.GetCurrentState() != (int)Enemy01FSMManager.State.Die)
			GotHurt(aDamage);
	}
	
	public virtual void Hurt (float aDamage, Collider collider)
	{
		if(m_manager.GetCurrentState() != (int)Enemy01FSMManager.State.Die)
			GotHurt(aDamage);
	}

	void GotHurt (float aDamage)
	{
		DoHurt(aDamage);
		// Every accepted hit scores m_scoreHurt. A hit that leaves HP at zero or below adds
		// m_scoreDead as well.
		InstanceManager.GetInstance().m_scoreBox.AddScore(m_tuning.m_scoreHurt);
		
		if( IsDie () )
		{
			InstanceManager.GetInstance().m_scoreBox.AddScore(m_tuning.m_scoreDead);
		}
	}

	[RPC]
	void DoHurt(float aDamage) {
		m_manager.ChangeState((int)Enemy01FSMManager.State.Hurt);
		DeductHP(aDamage);
	}

	public void DeductHP(float aDamage) {
		// Armor is subtracted from each hit and the result is clamped at zero: with armor 3,
		// damage 10 removes 7 and damage 2 removes nothing.
		m_hp -= Mathf.Max(aDamage - m_tuning.m_armor, 0);
	}

	public virtual bool IsAvaviable() {
		return m_manager.GetCurrentState() == (int)Enemy01FSMManager.State.Available;
	}

	public bool IsDie()
	{
		return HP <= 0;
	}

	public bool IsVisible {
		get {
			return m_isVisible;
		}
		set {
			m_isVisible = value;
			gameObject.active = value;
		}
	}

	public float Alpha {
		get {
			return m_alpha;
		}
		set {
			m_alpha = value;
		}
	}

	public void ResetDefaultPosition() {
		// Parks the enemy far below and behind the origin while it waits in an available state.
		transform.localPosition = new Vector3(0, -100000, -100000);
	}

	[RPC]
	void Position(Vector3 position) {
		transform.localPosition = position;
		transform.LookAt(Vector3.zero);
		// LookAt can tilt the enemy, so the x rotation is zeroed to keep it level while it faces
		// the origin.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z);
	}

	protected virtual void GeneratePosition() {

		if(GameManager.GetInstance().m_isVuforiaMode) {
			Vector3 v = GameObject.Find("AR_Boss").transform.localPosition;

			// If the boss lies outside the 500 to 800 depth band, the enemy goes 200 lower, at
			// depth (800-500)/2+500 = 650.
			if(v.z > farPlane.z || v.z < nearPlane.z) {
				SetPosition(new Vector3(v.x, v.y - 200, (farPlane.z - nearPlane.z)/2f + nearPlane.z));
			}
			else {
				SetPosition(v);
			}
		}
		else {
			int angle = 0;

			if(m_profile.Enable360Degree) {
				// With 360 degrees enabled, picks a quadrant from 0 to 3 plus 0-89 degrees.
				// Otherwise the angle stays in 0-89.
				angle = Random.Range(0, 4) * 90 + Random.Range(0, 90);
			}
			else {
				angle = Random.Range(0, 1) * 90 + Random.Range(0, 90);
			}

			// Places the enemy on a circle of radius 800 at height 0: an angle of 30 gives x = 400
			// and z ≈ 693.
			Vector3 newPosition = farPlane;
			newPosition.x = Mathf.Sin(Mathf.Deg2Rad*angle) * newPosition.x;
			newPosition.z = Mathf.Cos(Mathf.Deg2Rad*angle) * newPosition.z;
			
			SetPosition(newPosition);
		}


	}

	public void SendDeadHandler() {
		OnEnemyDeadHandler(this);
	}
}
