using UnityEngine;

/// <summary>
/// Two-state button: Off shows the normal image, On the on image; a click flips it, then raises
/// clicked.
/// </summary>
public class UISwitchButton : UIButton {

	public enum SwitchState {
		On,
		Off
	}

	public UIImage m_UIImageOn;

	private SwitchState m_state = SwitchState.Off;

	public SwitchState ButtonSwitchState {
		get {
			return m_state;
		}
		set {
			m_state = value;
			m_UIImageNormal.IsVisible = (value == SwitchState.Off);
			m_UIImageOn.IsVisible = (value == SwitchState.On);
		}
	}

	protected override void Clicked() {
		ButtonSwitchState = (m_state == SwitchState.On) ? SwitchState.Off : SwitchState.On;
		base.Clicked();
	}
}
