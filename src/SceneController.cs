using UnityEngine;

/// <summary>
/// Base of the scene controllers: the scene's page manager and the scenes' build indices.
/// </summary>
public class SceneController : MonoBehaviour {

	public enum SceneIndex {
		LOADING_SCENE,
		MAINMENU_SCENE,
		GAME_SCENE
	}

	public PageManager m_mgrPage;
}
