using UnityEngine;

/// <summary>
/// Touch button: a finger down on it raises pressed, lifted on it raises clicked; a disabled one
/// raises nothing.
/// </summary>
public class UIButton : MonoBehaviour {

	public delegate void OnUIButttonClicked(UIButton aButton);
	public event OnUIButttonClicked OnUIButttonClickedHandler;

	public delegate void OnUIButttonPressed(UIButton aButton);
	public event OnUIButttonPressed OnUIButttonPressedHandler;

	public UIImage m_UIImageNormal;

	private bool m_isEnabled = true;

	public bool IsEnabled {
		get {
			return m_isEnabled;
		}
		set {
			m_isEnabled = value;
		}
	}

	void OnMouseDown() {
		if(m_isEnabled && OnUIButttonPressedHandler != null) {
			OnUIButttonPressedHandler(this);
		}
	}

	void OnMouseUpAsButton() {
		if(m_isEnabled) {
			Clicked();
		}
	}

	protected virtual void Clicked() {
		if(OnUIButttonClickedHandler != null) {
			OnUIButttonClickedHandler(this);
		}
	}
}
