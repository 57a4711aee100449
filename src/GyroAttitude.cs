using UnityEngine;

/// <summary>
/// Turns its object (the camera) by the phone's gyro attitude every frame.
/// </summary>
public class GyroAttitude : MonoBehaviour {

	public bool m_isEnableSkybox;

	void Update() {
		transform.localRotation = Input.gyro.attitude;
	}
}
