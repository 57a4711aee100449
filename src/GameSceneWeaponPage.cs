/*
 * Weapon details page for equipping a gun into the primary or secondary slot, chosen by the static
 * m_isEditPrimary. StartState picks the gun currently in that slot, or gun 0 when the slot holds
 * -1. refreshState then shows its model, lock and shop labels, name and stat levels, and
 * UpdateState lights the power, speed and area bars step by step. Equip assigns an unlocked gun,
 * or opens the shopping page for an unpaid package gun.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneWeaponPage : Page {

	public PageManager m_mgrPage;
	
	public UIButton m_buttonBack;
	public UIButton m_buttonEquip;
	public UIButton m_buttonRight;
	public UIButton m_buttonLeft;

	/// <summary>
	/// Static, so it can be set before the page starts; true edits the primary slot, false the
	/// secondary.
	/// </summary>
	public static bool m_isEditPrimary = true;
	
	private int m_selectedGun;
	public TextMesh m_textMeshName;
	public TextMesh m_lockState;	
	public TextMesh m_shopState;
	
	private int m_powerLevel;
	private int m_speedLevel;
	private int m_areaLevel;
	
	/// <summary>
	/// Bars lit so far for each stat; each counts up to the matching level.
	/// </summary>
	private int m_powerCount;
	private int m_speedCount;
	private int m_areaCount;
	
	private int m_animCounter;
	
	public List<GameObject> m_listGunsRenderer = new List<GameObject>();
	
	public List<GameObject> m_listPowerBar = new List<GameObject>();
	public List<GameObject> m_listSpeedBar = new List<GameObject>();
	public List<GameObject> m_listAreaBar = new List<GameObject>();
	
	public  MeshRenderer m_panel;		
	public  MeshRenderer m_blackOverlay; 
	//--------------------------------------------------------------------------------------------
	
	protected override void Init() {
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonBack.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonEquip.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonRight.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonLeft.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	public override void StartState() {
		base.StartState();
		
		m_objRoot.transform.localPosition = s_posPageVisible;
		//---------------------------------------------------------------
		if(m_isEditPrimary)
		{
			m_selectedGun = InstanceManager.GetInstance().m_mgrGun.m_primaryWeapon;
		}
		else
		{
			m_selectedGun = InstanceManager.GetInstance().m_mgrGun.m_secondaryWeapon;
		}
		
		if(m_selectedGun == -1)
		{
			m_selectedGun = 0;
		}
		
		refreshState();
		//---------------------------------------------------------------
	}
	
	public override void UpdateState() {
		base.UpdateState();
		
		// A bar step fires when the counter is 3 or more, then the counter restarts at 0 and needs
		// four updates before the next step. refreshState sets it to 5, so the first bars appear
		// on the first update. A power level of 5 thus lights its fifth bar on update 17.
		if(m_animCounter >= 3)
		{
			m_animCounter = 0;
			if(m_powerCount < m_powerLevel)
			{
				// Each bar list must hold at least as many entries as the highest level used,
				// which is 5 in refreshState.
				m_listPowerBar[m_powerCount].renderer.enabled = true;
				m_powerCount++;
			}
			if(m_speedCount < m_speedLevel)
			{
				m_listSpeedBar[m_speedCount].renderer.enabled = true;
				m_speedCount++;
			}
			if(m_areaCount < m_areaLevel)
			{
				m_listAreaBar[m_areaCount].renderer.enabled = true;
				m_areaCount++;
			}
		}
		else
		{
			m_animCounter++;
		}
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	
	
	//event handling---------------------------------------------------------------------------------
	
	public void OnButtonClicked(UIButton aButton) {
		
		if(aButton == m_buttonBack) {
			m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.StartPage);
		}
		else if(aButton == m_buttonEquip) {

			InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");
			// A locked gun cannot be equipped; the click only plays its sound.
			if(!InstanceManager.GetInstance().m_mgrGun.m_gunsUnlockState[m_selectedGun])
			{
				return;
			}
			// Guns 6 to 9 (isInPackage) need the paid unlock; other unlocked guns can be equipped
			// freely.
			if(GunManager.IsPayedUnlocked() || !isInPackage())
			{
				if(m_isEditPrimary)
				{
					InstanceManager.GetInstance().m_mgrGun.m_primaryWeapon = m_selectedGun;
					// A gun may sit in only one slot: moving it into the primary slot empties the
					// secondary if that held the same gun, and the branch below does the reverse.
					if(InstanceManager.GetInstance().m_mgrGun.m_secondaryWeapon == m_selectedGun)
					{
						InstanceManager.GetInstance().m_mgrGun.m_secondaryWeapon = -1;
					}
				}
				else
				{
					InstanceManager.GetInstance().m_mgrGun.m_secondaryWeapon = m_selectedGun;
					if(InstanceManager.GetInstance().m_mgrGun.m_primaryWeapon == m_selectedGun)
					{
						InstanceManager.GetInstance().m_mgrGun.m_primaryWeapon = -1;
					}
				}
				m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.StartPage);
			}
			else
			{
				//go shopping
				m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.ShoppingPage);
			}
		}
		else if(aButton == m_buttonRight) {
			nextAvailableGun();
		}
		else if(aButton == m_buttonLeft) {
			previousAvailableGun();
		}
	}
	
	private void nextAvailableGun()
	{
		bool state = false;
		int gunIndex = m_selectedGun;
		// The body always sets state to true, so it runs once: the index moves one step, wrapping
		// from 9 to 0, and locked guns are shown too.
		while(!state)
		{
		  gunIndex++;
		  if(gunIndex >= 10)
		  {
			 gunIndex = 0;
		  }
		  {
			state = true;
		  }
		}
		
		m_selectedGun = gunIndex;
		refreshState();
	}
	
	
	private void previousAvailableGun()
	{
		bool state = false;
		int gunIndex = m_selectedGun;
		while(!state)
		{
		  // Same single step backwards, wrapping from 0 to 9.
		  gunIndex--;
		  if(gunIndex < 0)
		  {
			 gunIndex = 9;
		  }
		  {
			state = true;
		  }
		}
		
		m_selectedGun = gunIndex;
		refreshState();
	}
	
	private void refreshState() {
		for(int i=0; i<m_listGunsRenderer.Count; i++)
		{
			GameObject gun = m_listGunsRenderer[i];
			if(i == m_selectedGun)
			{	
				gun.renderer.enabled = true;
			}
			else
			{
				gun.renderer.enabled = false;
			}
		}
		
		bool state = InstanceManager.GetInstance().m_mgrGun.m_gunsUnlockState[m_selectedGun];
		if(state) {
			m_lockState.renderer.enabled = false;
		} else {
			m_lockState.renderer.enabled = true;
		}
		
		// The shop label shows for package guns 6 to 9 until the paid unlock is owned.
		if(isInPackage() && !GunManager.IsPayedUnlocked())
		{
			m_shopState.renderer.enabled = true;
		}
		else
		{
			m_shopState.renderer.enabled = false;
		}
		
		// Fixed name and stat levels per gun index; an index outside 0 to 9 keeps the previous
		// name and levels.
		switch(m_selectedGun)
		{
			case 0:
				m_textMeshName.text = "Crush";
				m_powerLevel = 2;
				m_speedLevel = 3;
				m_areaLevel = 2;
				break;
			case 1:
				m_textMeshName.text = "Flop";
				m_powerLevel = 3;
				m_speedLevel = 3;
				m_areaLevel = 2;
				break;
			case 2:
				m_textMeshName.text = "Poop";
				m_powerLevel = 3;
				m_speedLevel = 5;
				m_areaLevel = 2;
				break;
			case 3:
				m_textMeshName.text = "Hiyah";
				m_powerLevel = 4;
				m_speedLevel = 2;
				m_areaLevel = 4;
				break;
			case 4:
				m_textMeshName.text = "Whip";
				m_powerLevel = 5;
				m_speedLevel = 3;
				m_areaLevel = 2;
				break;
			case 5:
				m_textMeshName.text = "Rock";
				m_powerLevel = 5;
				m_speedLevel = 2;
				m_areaLevel = 4;
				break;
			case 6:
				m_textMeshName.text = "Whack";
				m_powerLevel = 2;
				m_speedLevel = 2;
				m_areaLevel = 2;
				break;
			case 7:
				m_textMeshName.text = "Dart";
				m_powerLevel = 3;
				m_speedLevel = 5;
				m_areaLevel = 3;
				break;
			case 8:
				m_textMeshName.text = "Splat";
				m_powerLevel = 4;
				m_speedLevel = 4;
				m_areaLevel = 3;
				break;
			case 9:
				m_textMeshName.text = "Strike";
				m_powerLevel = 5;
				m_speedLevel = 3;
				m_areaLevel = 3;
				break;
		}
		
		// All bars are hidden and the counters reset so that UpdateState replays the fill for the
		// new gun.
		for(int i=0; i<m_listPowerBar.Count; i++)
		{
			m_listPowerBar[i].renderer.enabled = false;
		}
		for(int i=0; i<m_listSpeedBar.Count; i++)
		{
			m_listSpeedBar[i].renderer.enabled = false;
		}
		for(int i=0; i<m_listAreaBar.Count; i++)
		{
			m_listAreaBar[i].renderer.enabled = false;
		}
		
		m_powerCount = 0;
		m_speedCount = 0;
		m_areaCount = 0;
		
		m_animCounter = 5;
	}

	/// <summary>
	/// Guns 6, 7, 8 and 9 form the package that GunManager.IsPayedUnlocked gates.
	/// </summary>
	private bool isInPackage() {
		if(m_selectedGun == 6 || m_selectedGun == 7 || m_selectedGun == 8 || m_selectedGun == 9)
			return true;
		return false;
	}
}
