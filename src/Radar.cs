using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The radar: blip i is shown while enemy i is visible and should show on the radar.
/// </summary>
public class Radar : MonoBehaviour {

	public Renderer m_background;
	public List<Renderer> m_listBlip = new List<Renderer>();
	public List<Enemy01> m_listEnemy = new List<Enemy01>();

	private bool m_isEnabled;

	public bool Enabled {
		get {
			return m_isEnabled;
		}
		set {
			m_isEnabled = value;
			m_background.enabled = value;
			if(!value) {
				foreach(Renderer blip in m_listBlip) {
					blip.enabled = false;
				}
			}
		}
	}

	void Update() {
		if(!m_isEnabled) {
			return;
		}
		for(int i = 0; i < m_listBlip.Count; i++) {
			m_listBlip[i].enabled = i < m_listEnemy.Count && m_listEnemy[i].IsVisible && m_listEnemy[i].m_shouldShowOnRadar;
		}
	}
}
