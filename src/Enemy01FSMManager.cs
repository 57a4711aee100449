/*
 * The enemy state machine. It registers one state object per State value and starts in Available
 * until StartMove moves the enemy.
 */
using UnityEngine;

public class Enemy01FSMManager : FSMManager {

	public enum State
	{
		None = -1,
		Move,
		Hurt,
		Charge,
		Attack,
		Die,
		Available
	}

	public Enemy01FSMMoveState m_stateFSMMove;
	public Enemy01FSMHurtState m_stateFSMHurt;
	public Enemy01FSMChargeState m_stateFSMCharge;
	public Enemy01FSMAttackState m_stateFSMAttack;
	public Enemy01FSMDieState m_stateFSMDie;
	public Enemy01FSMAvailableState m_stateFSMAvaliable;

	protected override void Init() {
		base.Init();

		AddState((int)State.Move, m_stateFSMMove);
		AddState((int)State.Hurt, m_stateFSMHurt);
		AddState((int)State.Charge, m_stateFSMCharge);
		AddState((int)State.Attack, m_stateFSMAttack);
		AddState((int)State.Die, m_stateFSMDie);
		AddState((int)State.Available, m_stateFSMAvaliable);

		ChangeState((int)State.Available);
	}

}
