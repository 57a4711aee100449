using UnityEngine;

/// <summary>
/// A state of an FSMManager: started, updated each frame while current, ended.
/// </summary>
public class FSMState : MonoBehaviour {

	public virtual void StartState() {
	}

	public virtual void UpdateState() {
	}

	public virtual void EndState() {
	}
}
