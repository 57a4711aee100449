using UnityEngine;

/// <summary>
/// A set of images of which one is shown.
/// </summary>
public class UISwitchImage : MonoBehaviour {

	public Renderer[] m_images;

	public void SetEnable(int anIndex) {
		for(int i = 0; i < m_images.Length; i++) {
			m_images[i].enabled = (i == anIndex);
		}
	}
}
