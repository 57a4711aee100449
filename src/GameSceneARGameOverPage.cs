/*
 * Game-over page for the AR mode: it stays offscreen until its state starts, then shows the score
 * from the shared score box, and moves offscreen again when the state ends. Both buttons share one
 * click handler, which either returns to the main menu or opens a Facebook feed dialog with the
 * score and level.
 */
using UnityEngine;

public class GameSceneARGameOverPage : Page {
	public UIButton	m_buttonDone;
	public UIButton	m_buttonFB;
	public TextMesh m_textMeshGameOver1;
	public TextMesh m_textMeshGameOver2;
	public TextMesh m_textMeshPoints;
	
	public UIToast	m_UIToast;
	
	public MeshRenderer m_panel;
	public MeshRenderer m_blackOverlay;
	
	public GameSceneARGameOverPage() {
	}
	
	protected override void Init() {
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		
		// 버튼 이벤트
		m_buttonDone.OnUIButttonClickedHandler 	+= OnButtonClicked;
		// Both buttons use one handler, which tells them apart by reference.
		m_buttonFB.OnUIButttonClickedHandler 	+= OnButtonClicked;
	}

	public override void StartState() {
		base.StartState();
		
		m_objRoot.transform.localPosition = s_posPageVisible;
		// The score is put in front of the mesh's existing text, so score 120 with text "points"
		// gives "120 points".
		m_textMeshPoints.text = string.Empty + InstanceManager.GetInstance().m_scoreBox.Score + " " + m_textMeshPoints.text;
		m_textMeshGameOver1.renderer.enabled = true;
		m_textMeshGameOver2.renderer.enabled = true;
		m_textMeshPoints.renderer.enabled = true;
	}
	
	public override void UpdateState() {
		base.UpdateState ();
	}
	
	public override void EndState() {
		base.EndState();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public void OnButtonClicked( UIButton aButton ) {
		if( aButton == m_buttonDone ) {
			// The target page index goes into a static field before the scene changes.
			MainMenuSceneController.m_target = (int)MainMenuSceneController.MainMenuScenePageIndex.SelectTargetsPage;
			SceneUtils.GetInstance().ChangeSceneWithoutLoading((int)SceneController.SceneIndex.MAINMENU_SCENE);
		}
		else if( aButton == m_buttonFB ) {
			string msg = "I got " +
					InstanceManager.GetInstance().m_scoreBox.Score +
					" points in ARliens level " +
					(GameSceneGamePage.m_level+1) + "!";
			FacebookManager.OpenFeedDialog( msg );
		}
	}
}
