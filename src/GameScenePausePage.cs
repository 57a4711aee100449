/*
 * Pause menu of the game scene, with switches for space view (skybox) and 360-degree mode stored
 * in the profile. StartState sets both switches from the profile. The choices are written back and
 * applied only when Back is pressed, through RefreshSpaceView and Refresh360Degree, before
 * returning to the gaming page. How To Play hides the menu widgets and shows the instructions
 * renderer, and Back restores them. Main Menu disconnects the network manager, if there is one,
 * and loads the main menu scene.
 */
using UnityEngine;

public class GameScenePausePage : Page {
	
	public PageManager m_mgrPage;
	
	public UIButton m_buttonBack;
	public UIButton m_buttonMainMenu;
	public UIButton m_buttonHowToPlay;
	public UISwitchButton m_buttonSpaceView;
	public UISwitchButton m_button360degree;
	
	public ARMode m_modeAR;
	public Profile m_profile;
	
	/// <summary>
	/// Taken from the InstanceManager in Init; it may be null, so each use checks it first.
	/// </summary>
	private NetworkManager m_networkMgr;
	
	public MeshRenderer m_panel;
	public MeshRenderer m_blackOverlay; 	
	public MeshRenderer m_logo;
	public MeshRenderer m_enable360Text;
	public MeshRenderer m_enableCameraText;
	public MeshRenderer m_howtoplay;
	
	protected override void Init() 
	{
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonBack.OnUIButttonClickedHandler += DidButtonClicked;
		m_buttonMainMenu.OnUIButttonClickedHandler += DidButtonClicked;
		m_buttonHowToPlay.OnUIButttonClickedHandler += DidButtonClicked;
		m_networkMgr = InstanceManager.GetInstance().m_mgrNetwork;
		
		// The labels are set once from LanguageManager keys at Init, not each time the page is
		// shown.
		m_enable360Text.GetComponent<TextMesh>().text = LanguageManager.GetText("Enable_360Degrees");
		m_enableCameraText.GetComponent<TextMesh>().text = LanguageManager.GetText("Enable_SpaceView");
	}
	
	public override void StartState() 
	{
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;
		
		// Each switch is optional; a null switch is skipped here and in both refresh methods.
		if (m_buttonSpaceView != null) {
			if (m_profile.EnableSkyBox) {
				m_buttonSpaceView.ButtonSwitchState = UISwitchButton.SwitchState.On;
			} else {
				m_buttonSpaceView.ButtonSwitchState = UISwitchButton.SwitchState.Off;
			}
		}
		
		if (m_button360degree != null) {
			if (m_profile.Enable360Degree) {
				m_button360degree.ButtonSwitchState = UISwitchButton.SwitchState.On;
			} else {
				m_button360degree.ButtonSwitchState = UISwitchButton.SwitchState.Off;
			}
		}
		
	}
	
	public override void UpdateState() 
	{
		base.UpdateState();
	}
	
	public override void EndState() 
	{
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;

	}
	
	public void DidButtonClicked(UIButton aButton) 
	{
		// Back both closes the pause menu and leaves the how-to-play view. It reapplies the
		// settings and re-enables everything How To Play hid, then switches to the gaming page.
		if(aButton == m_buttonBack) {
			InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_back");
			//-----------------------------------------------------
			RefreshSpaceView();
			Refresh360Degree();
			//-----------------------------------------------------
			m_howtoplay.enabled = false;
			m_enable360Text.enabled = true;
			m_buttonSpaceView.enabled = true;
			m_blackOverlay.enabled = true;
			m_logo.enabled = true;
			m_buttonHowToPlay.gameObject.SetActive(true);
			m_buttonMainMenu.gameObject.SetActive(true);
			m_buttonSpaceView.gameObject.SetActive(true);
			m_button360degree.gameObject.SetActive(true);
			m_enable360Text.enabled = true;
			m_enableCameraText.enabled = true;
			
			//-----------------------------------------------------
			m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.GamingPage);
		} 
		else if(aButton == m_buttonMainMenu) {
			InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_back");
			//quit network
			if(m_networkMgr != null)
			{
				m_networkMgr.disconnect();
			}
			SceneUtils.GetInstance().ChangeSceneWithoutLoading( (int)SceneController.SceneIndex.MAINMENU_SCENE );
		}
		else if(aButton == m_buttonHowToPlay) {
			// Hides the menu and its labels so only the how-to-play image shows; the page stays
			// paused until Back is pressed.
			m_enable360Text.enabled = false;
			m_buttonSpaceView.enabled = false;
			m_blackOverlay.enabled = false;
			m_logo.enabled = false;
			m_buttonHowToPlay.gameObject.SetActive(false);
			m_buttonMainMenu.gameObject.SetActive(false);
			m_buttonSpaceView.gameObject.SetActive(false);
			m_button360degree.gameObject.SetActive(false);
			m_enable360Text.enabled = false;
			m_enableCameraText.enabled = false;
			m_howtoplay.enabled = true;
		}
	}
	
	// Call to update space view config into profile
	private void RefreshSpaceView()
	{
		if (m_buttonSpaceView != null) {
		switch( m_buttonSpaceView.ButtonSwitchState ) 
		{
			case UISwitchButton.SwitchState.Off:
				m_profile.EnableSkyBox = false;
				m_modeAR.DisableSkybox();
				m_modeAR.EnableARCamera();
				break;
			case UISwitchButton.SwitchState.On:
				m_profile.EnableSkyBox = true;
				m_modeAR.EnableSkybox();
				m_modeAR.DisableARCamera();
				break;
		}
		}
	}
	
	private void Refresh360Degree()
	{
		// Only stores the flag in the profile; nothing here changes the view.
		if (m_button360degree != null) {
			switch( m_button360degree.ButtonSwitchState ) 
			{
			case UISwitchButton.SwitchState.On:
				m_profile.Enable360Degree = true;
				break;
			case UISwitchButton.SwitchState.Off:
				m_profile.Enable360Degree = false;
				break;
			}
		}
	}
}
