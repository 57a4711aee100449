// A state of an FSMManager: started, updated each frame while current, ended.
using UnityEngine;

public class FSMState : MonoBehaviour {

	public virtual void StartState() {
	}

	public virtual void UpdateState() {
	}

	public virtual void EndState() {
	}
}
