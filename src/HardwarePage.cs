/*
 * Lets the player pick a hardware gun from the names returned by BLEPlugin.getGuns before going to
 * the main menu. Init hides every name label and disables every gun switch; StartState then fills
 * and enables at most MAX_GUN of them. Clicking a switch stores that gun's name in target, and
 * each update turns on only the switches whose name matches target. Start connects to target, if
 * one was chosen, and sets GameManager.m_isHardwareGun before loading the main menu scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class HardwarePage : Page {

	public PageManager m_mgrPage;
	
	public UIButton m_buttonStart;
	
	public List<TextMesh> m_listGunsName = new List<TextMesh>();
	public List<UISwitchButton> m_listGunsButton = new List<UISwitchButton>();
	
	private string[] guns;
	private string target = System.String.Empty;
	/// <summary>
	/// Caps the list at five, so m_listGunsName and m_listGunsButton need at least this many
	/// entries.
	/// </summary>
	private int MAX_GUN = 5;
	//--------------------------------------------------------------------------------------------
	
	protected override void Init() {
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonStart.OnUIButttonClickedHandler += OnButtonClicked;
		
		for( int i = 0 ; i < m_listGunsName.Count ; i++) {
			TextMesh name = m_listGunsName[i];
			name.renderer.enabled = false;
		}
		for( int i = 0 ; i < m_listGunsButton.Count ; i ++) {
			UISwitchButton button = m_listGunsButton[i];
			button.OnUIButttonClickedHandler += OnButtonClicked;
			button.ButtonSwitchState = UISwitchButton.SwitchState.Off;
			button.m_UIImageNormal.IsVisible = false;
			button.IsEnabled = false;
		}
	}
	
	public override void StartState() {
		base.StartState();
		
		m_objRoot.transform.localPosition = s_posPageVisible;
		guns = BLEPlugin.getGuns();
		for(int i = 0 ; i < guns.Length && i < MAX_GUN ; i++) {
			string name = guns[i];
			// Names longer than 18 characters are cut to their first 18.
			if(name.Length > 18) {
				name = name.Substring(0, 18);
			}
			m_listGunsName[i].text = name;
			m_listGunsName[i].renderer.enabled = true;
			m_listGunsButton[i].IsEnabled = true;
			m_listGunsButton[i].ButtonSwitchState = UISwitchButton.SwitchState.Off;
		}
	}
	
	public override void UpdateState() {
		base.UpdateState();
		for(int i = 0 ;i < guns.Length && i < MAX_GUN ; i++) {
			string name = guns[i];
			// Matching is by name, so two guns reporting the same name would both switch on.
			if(target.Equals(name)) {
				m_listGunsButton[i].ButtonSwitchState = UISwitchButton.SwitchState.On;
			} else {
				m_listGunsButton[i].ButtonSwitchState = UISwitchButton.SwitchState.Off;
			}
		}
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	
	
	//event handling---------------------------------------------------------------------------------
	
	public void OnButtonClicked(UIButton aButton) {
		
		if(aButton == m_buttonStart) {
			Debug.Log("Go to Main");
			// With no gun chosen, target stays empty and the scene changes without connecting.
			if(target!=null && target.Length > 0)
			{
				BLEPlugin.connectGun(target);
				GameManager.m_isHardwareGun = true;
			}
			SceneUtils.GetInstance().ChangeSceneWithoutLoading( (int)SceneController.SceneIndex.MAINMENU_SCENE );
			
		}
		else {
			for(int i = 0 ; i < guns.Length && i < MAX_GUN ; i++) {
				UISwitchButton but = m_listGunsButton[i];
				if(aButton == but) {
					target = guns[i];
				}
			}
		}
	}
}
