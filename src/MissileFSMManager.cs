/*
 * The missile state machine, with Move, Die and Available as 0, 1 and 2. It registers one state
 * object for each and starts in Available.
 */
using UnityEngine;

public class MissileFSMManager : FSMManager {

	public enum State
	{
		None = -1,
		Move,
		Die,
		Available
	}
	
	public MissileFSMMoveState m_stateFSMMove;
	public MissileFSMDieState m_stateFSMDie;
	public MissileFSMAvailableState m_stateFSMAvaliable;
	protected override void Init() {
		base.Init();
		
		AddState((int)State.Move, m_stateFSMMove);
		AddState((int)State.Die, m_stateFSMDie);
		AddState((int)State.Available, m_stateFSMAvaliable);
		
		ChangeState((int)State.Available);
	}
	
}
