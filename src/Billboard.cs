/*
 * On every fixed physics step, m_transform takes the target camera's local rotation, turned a
 * further 180 degrees about y.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {

	public Camera m_targetCamera;

	public Transform m_transform;

	void Start () {

	}

	void FixedUpdate () {
		m_transform.localEulerAngles = m_targetCamera.transform.localEulerAngles + new Vector3(0, 180, 0);
	}

	void Update () {

	}
}
