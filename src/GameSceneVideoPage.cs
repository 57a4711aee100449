/*
 * Pass-through page: it becomes visible on start, and its first update switches the page manager
 * straight to the gaming page.
 */
using UnityEngine;

public class GameSceneVideoPage : Page {

	public PageManager m_mgrPage;
	public MeshRenderer m_blackOverlay; 
	protected override void Init() {
		base.Init();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public override void StartState() {
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;
	}
	
	public override void UpdateState() {
		base.UpdateState();
		m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.GamingPage);
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
}
