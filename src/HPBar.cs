using UnityEngine;

/// <summary>
/// The player's HP bar: the value 0..1 is the bar's x scale.
/// </summary>
public class HPBar : MonoBehaviour {

	public Transform m_bar;

	public float NormalizedValue {
		get {
			return m_bar.localScale.x;
		}
		set {
			Vector3 scale = m_bar.localScale;
			scale.x = Mathf.Max(0f, value);
			m_bar.localScale = scale;
		}
	}
}
