using UnityEngine;

/// <summary>
/// A text message shown on screen, hidden 3 s after it is shown unless disappear is false.
/// </summary>
public class UIToast : MonoBehaviour {

	public TextMesh m_textMesh;
	public bool disappear = true;

	private float m_shownTime;

	public string message {
		get {
			return m_textMesh.text;
		}
		set {
			m_textMesh.text = value;
			m_textMesh.renderer.enabled = true;
			m_shownTime = Time.time;
		}
	}

	void Update() {
		if(disappear && m_textMesh.renderer.enabled && Time.time - m_shownTime >= 3f) {
			m_textMesh.renderer.enabled = false;
		}
	}
}
