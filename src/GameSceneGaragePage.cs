/*
 * Shows the garage where the player picks guns before a level, four slots of m_listGuns per page.
 * The left and right buttons cycle m_PageInt through 0, 1 and 2 and then call refreshPageState.
 * That method hides every gun, lock and select button, then shows only the current page's slots.
 * Start copies the index of each switched-on select button into the gun manager's playerSelect4Gun
 * list, refreshes the current gun and moves the page manager to the gaming page. Back goes to the
 * main menu scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneGaragePage : Page {

	public PageManager m_mgrPage;
	public Profile m_profile;
	
	public UIButton m_buttonStart;
	public UIButton m_buttonBack;
	
	public UIButton m_buttonLeft;
	public UIButton m_buttonRight;
	
	public UISwitchButton[] m_buttonGunSelect;
	public TextMesh m_textMeshLevel;
	
	/// <summary>
	/// Current page, from 0 to 2; page n covers gun indices n*4 to n*4+3.
	/// </summary>
	private int m_PageInt = 0;
	
	private int m_leftWeaponIndex = -1;
	private int m_rightWeaponIndex = -1;
	
	public List<GameObject> m_listGuns = new List<GameObject>();
	public List<GameObject> m_LockList = new List<GameObject>();

	public MeshRenderer m_panel;		
	public MeshRenderer m_blackOverlay;
	
	
	protected override void Init() {
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonStart.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonBack.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonLeft.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonRight.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	
	public override void StartState() {
		base.StartState();
		
		m_objRoot.transform.localPosition = s_posPageVisible;
		refreshPageState();
		//---------------------------------------------------
		m_textMeshLevel.text = "Level "+  (PlayerPrefs.GetInt("unlock_level") +1);

	}
	
	public override void UpdateState() {
		base.UpdateState();
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	
	//event handling---------------------------------------------------------------------------------
	public void OnButtonClicked(UIButton aButton) {
		
		if(aButton == m_buttonStart) {
			InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");
			//put into selected gun list
			for(int i = 0; i < m_buttonGunSelect.Length; i++)
			{
				if(m_buttonGunSelect[i].ButtonSwitchState == UISwitchButton.SwitchState.On)
				{
					InstanceManager.GetInstance().m_mgrGun.playerSelect4Gun.Add(i);
				}
			}
			
			//reset gun value.
			InstanceManager.GetInstance().m_mgrGun.refreshCurrentGun();
			
			m_objRoot.transform.localPosition = s_posPageInvisible;
			m_mgrPage.ChangeState( (int)GameSceneController.GameSceneGamePageIndex.GamingPage);
		}
		else if(aButton == m_buttonBack) {
			SceneUtils.GetInstance().ChangeSceneWithoutLoading((int)SceneController.SceneIndex.MAINMENU_SCENE);
		}
		else if(aButton == m_buttonRight) {
			nextWeaponsPage();
		}
		else if(aButton == m_buttonLeft) {
			previousWeaponsPage();
		}
	}
	
	
	private void nextWeaponsPage() {
		// Wraps forward, from page 2 back to page 0.
		if(m_PageInt >= 2)
		{
			m_PageInt = 0;
		}
		else
		{
			m_PageInt++;
		}
		refreshPageState();
	}
	
	
	private void previousWeaponsPage() {
		// Wraps backward, from page 0 to page 2.
		if(m_PageInt <= 0)
		{
			m_PageInt = 2;
		}
		else
		{
			m_PageInt--;
		}
		refreshPageState();
		
	}
	
	
	private void refreshPageState() {
		//reset page to default state.
		for(int i=0; i<m_listGuns.Count; i++)
		{
			m_listGuns[i].gameObject.SetActive(false);
			m_buttonGunSelect[i].gameObject.SetActive(false);
			m_buttonGunSelect[i].ButtonSwitchState = UISwitchButton.SwitchState.Off;
			
			m_LockList[i].gameObject.SetActive(false);
		}
		
		// On page 1 this visits 4 to 7; with 10 guns, page 2 stops at 9. Each visible slot starts
		// locked with its collider off, and it opens only if the gun manager marks that index as
		// unlocked.
		for(int i = m_PageInt*4; i < (m_PageInt*4 + 4) && i < m_listGuns.Count; i++)
		{
			m_LockList[i].gameObject.SetActive(true);
			m_buttonGunSelect[i].gameObject.SetActive(true);
			m_buttonGunSelect[i].gameObject.GetComponentInChildren<Collider>().enabled = false;
			if(InstanceManager.GetInstance().m_mgrGun.m_gunsUnlockState[i])
			{
				m_LockList[i].gameObject.SetActive(false);
				m_buttonGunSelect[i].gameObject.GetComponentInChildren<Collider>().enabled = true;
			}
		}
	}
}
