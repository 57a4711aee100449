using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// State machine: states registered by index, one current state updated each frame unless paused.
/// </summary>
public class FSMManager : MonoBehaviour {

	private Dictionary<int, FSMState> m_states = new Dictionary<int, FSMState>();
	private FSMState m_currentState;
	private int m_currentIndex = -1;
	private bool m_isInit;
	private bool m_isPaused;

	void Awake() {
		CheckInit();
	}

	// Init runs once, from Awake or the first use; the flag is set first since Init adds and changes states.
	private void CheckInit() {
		if(!m_isInit) {
			m_isInit = true;
			Init();
		}
	}

	protected virtual void Init() {
	}

	public void AddState(int anIndex, FSMState aState) {
		CheckInit();
		m_states[anIndex] = aState;
	}

	public void ChangeState(int anIndex) {
		CheckInit();
		FSMState next;
		if(!m_states.TryGetValue(anIndex, out next) || next == null) {
			Debug.Log("FSMManager: no state " + anIndex + " on " + name);
			return;
		}
		if(m_currentState != null) {
			m_currentState.EndState();
		}
		m_currentIndex = anIndex;
		m_currentState = next;
		next.StartState();
	}

	public int GetCurrentState() {
		CheckInit();
		return m_currentIndex;
	}

	public void Pause() {
		m_isPaused = true;
	}

	public void Resume() {
		m_isPaused = false;
	}

	void Update() {
		CheckInit();
		if(!m_isPaused && m_currentState != null) {
			m_currentState.UpdateState();
		}
	}
}
