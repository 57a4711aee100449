/*
 * Shows the game-over page. On entry it displays the final score, stops the background music,
 * plays the game-over sound and pauses the level. Its buttons go to the menu scene, replay the
 * level, or open a Facebook feed dialog with the score and show the same text in a toast.
 */
using UnityEngine;

public class GameSceneGameOverPage : Page 
{
	public UIButton m_buttonMenu;
	public UIButton m_buttonReplay;
	public UIButton m_buttonFB;
	
	public TextMesh	m_textMeshGameOver;
	public TextMesh	m_textMeshPoints;
	public UIToast	m_UIToast;

	private LevelManager m_levelMgr;

	public MeshRenderer m_panel;
    public MeshRenderer m_blackOverlay;

	protected override void Init()
	{
		base.Init();
		
		m_levelMgr = InstanceManager.GetInstance().m_mgrLevel;
		
		m_objRoot.transform.localPosition	=	Page.s_posPageInvisible;
		
		m_buttonMenu.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonFB.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonReplay.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	public override void StartState()
	{
		base.StartState();
		
		m_objRoot.transform.localPosition	=	Page.s_posPageVisible;
		// The score is put in front of whatever text the mesh already holds. For example, a score
		// of 120 and the text "points" give "120 points".
		m_textMeshPoints.text = string.Empty + InstanceManager.GetInstance().m_scoreBox.Score + " " + m_textMeshPoints.text;
		m_textMeshPoints.renderer.enabled = true;
        GameObject.Find("bgm").GetComponent<AudioSource>().Stop();
        InstanceManager.GetInstance().m_mgrAudio.PlayAudio("GameOver");

		// Pausing here stops the level while the page is shown.
		m_levelMgr.PauseLevel();
	}
	
	public override void UpdateState()
	{
		base.UpdateState();
	}

	public override void EndState()
	{
		base.EndState();
		
		m_objRoot.transform.localPosition	=	Page.s_posPageInvisible;
	}
	
	public void OnButtonClicked( UIButton aButton )
	{
		if( aButton == m_buttonMenu )
		{
			SceneUtils.GetInstance().ChangeSceneWithoutLoading(SceneState.MENU);
		}
		if( aButton == m_buttonReplay )
		{
			SceneUtils.GetInstance().ChangeSceneWithoutLoading(SceneState.Replay);
		}
		if( aButton == m_buttonFB )
		{
			// The level number is one more than the stored 0-based m_level.
			string m = "I got " +  InstanceManager.GetInstance().m_scoreBox.Score + " points in ARliens level " + (GameSceneGamePage.m_level+1) + "!";
			m_UIToast.disappear = false;
			FacebookManager.OpenFeedDialog(m);
			m_UIToast.message = m;
			m_UIToast.disappear = false;
		}	
	}
}
