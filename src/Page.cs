using UnityEngine;

/// <summary>
/// A page of a scene: a state of its PageManager whose root is moved on and off screen.
/// </summary>
public class Page : FSMState {

	public GameObject m_objRoot;

	public static Vector3 s_posPageVisible = Vector3.zero;
	public static Vector3 s_posPageInvisible = new Vector3(10000, 0, 0);

	private bool m_isInit;

	protected virtual void Init() {
	}

	// Pages call base.StartState() first, so Init runs once before the first show.
	public override void StartState() {
		base.StartState();
		if(!m_isInit) {
			m_isInit = true;
			Init();
		}
	}
}
