/*
 * The item's state machine. It registers Move, Die and Available and starts in Available.
 */
using UnityEngine;

public class SPGunItemFSMManager : FSMManager {
	
	public enum State
	{
		None = -1,
		Move,
		/// <summary>
		/// Die is pinned to 4, which makes Available 5, matching the Enemy01FSMManager numbers that
		/// SPGunItem's inherited code passes.
		/// </summary>
		Die = 4,
		Available
	}
	
	public SPGunItemFSMMoveState m_stateFSMMove;
	public SPGunItemFSMDieState m_stateFSMDie;
	public SPGunItemFSMAvailableState m_stateFSMAvaliable;
	
	protected override void Init() {
		base.Init();
		
		AddState((int)State.Move, m_stateFSMMove);
		AddState((int)State.Die, m_stateFSMDie);
		AddState((int)State.Available, m_stateFSMAvaliable);
		
		ChangeState((int)State.Available);
	}
}
