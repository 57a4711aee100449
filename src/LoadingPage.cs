/*
 * Skips past loading: StartState shows the page and at once calls
 * SceneUtils.ChangeSceneWithoutLoading for the main menu scene, and UpdateState adds nothing to
 * the base behaviour.
 */
using UnityEngine;

public class LoadingPage : Page {

	public PageManager m_mgrPage;
	public MeshRenderer m_background;
	public MeshRenderer m_logo; 
	
	//--------------------------------------------------------------------------------------------
	
	protected override void Init() {
		base.Init();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public override void StartState() {
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;
		
		//by pass loading page
		SceneUtils.GetInstance().ChangeSceneWithoutLoading( (int)SceneController.SceneIndex.MAINMENU_SCENE );
	}
	
	public override void UpdateState() {
		base.UpdateState();
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
}
