/*
 * Switches an AR scene between the camera plane and the skybox by turning their mesh renderers on
 * or off.
 */
using UnityEngine;

[System.Serializable]
public class ARMode {

	public MeshRenderer m_meshARPlane;
	public MeshRenderer[] m_arrMeshSkybox; 

	public ARMode() {

	}

	public void EnableARCamera() {
		if(m_meshARPlane != null) {
			m_meshARPlane.enabled = true;
		}
	}

	public void DisableARCamera() {
		if(m_meshARPlane != null) {
			m_meshARPlane.enabled = false;
		}
	}
	
	public void EnableSkybox() {
		// The plane is null-checked, but the skybox array and each of its entries must be assigned
		// before these loops run.
		foreach(MeshRenderer meshRenderer in m_arrMeshSkybox) {
			meshRenderer.enabled = true;
		}
	}

	public void DisableSkybox() {
		foreach(MeshRenderer meshRenderer in m_arrMeshSkybox) {
			meshRenderer.enabled = false;
		}
	}
}
