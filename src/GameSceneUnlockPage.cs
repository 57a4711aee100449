/*
 * Announces a newly unlocked gun. StartState stops the AudioSource on the scene object named
 * "bgm", plays the unlock sound, and shows only the renderer in m_listGunsRenderer whose index
 * equals the static m_unlockGunIndex. Done plays a click, loads the main menu scene and resets
 * GameSceneGamePage.m_level to 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneUnlockPage : Page {

	public List<GameObject> m_listGunsRenderer = new List<GameObject>();
	public UIButton m_buttonDone;
	/// <summary>
	/// Static, so it can be set before this page is entered; an index outside the list shows no
	/// gun.
	/// </summary>
	public static int m_unlockGunIndex = 0;
	
	private bool m_isProceedingToNextLevel;
	
	public MeshRenderer m_panel;
	public MeshRenderer m_blackOverlay; 
	public MeshRenderer m_textMeshTitle;
	//--------------------------------------------------------------------------------------------

	
	protected override void Init() {
		base.Init();
		
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonDone.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	public override void StartState() {
		base.StartState();
		
		GameObject.Find("bgm").GetComponent<AudioSource>().Stop();
		InstanceManager.GetInstance().m_mgrAudio.PlayAudio("unLockGun");
		
		m_objRoot.transform.localPosition = s_posPageVisible;
		// Cleared on each entry so that Done acts once per showing.
		m_isProceedingToNextLevel = false;
		
		for(int i = 0; i < m_listGunsRenderer.Count; i++)
		{
			GameObject gun = m_listGunsRenderer[i];
			if(i == m_unlockGunIndex)
			{	
				gun.renderer.enabled = true;
			}
			else
			{
				gun.renderer.enabled = false;
			}
		}
	}
	
	public override void UpdateState() {
		base.UpdateState();
	}
	
	private void proceedToNextLevel() {
		// The flag makes repeated Done clicks request only one scene change.
		if(!m_isProceedingToNextLevel) {
			m_isProceedingToNextLevel = true;
			
			SceneUtils.GetInstance().ChangeSceneWithoutLoading((int)SceneController.SceneIndex.MAINMENU_SCENE);
			GameSceneGamePage.m_level = 0;
		}
	}
	
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	
	
	//event handling---------------------------------------------------------------------------------
	
	public void OnButtonClicked(UIButton aButton) {
		if(aButton == m_buttonDone) {
			InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");
			proceedToNextLevel();
		}
	}
}
