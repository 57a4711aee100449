/*
 * Score page shown at the end of a game. Each update rebuilds a text list of records from the
 * "MultiRecord" JSON string in PlayerPrefs. Done disconnects the network manager if present, sets
 * the main menu's target page to the main menu page and loads the main menu scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSceneScorePage : Page {

	public PageManager m_mgrPage;
	public Profile m_profile;

	
	public UIButton m_buttonDone;

	
	public TextMesh m_textMeshRecords;
	
	NetworkManager m_networkMgr;
	
	
	protected override void Init() {
		base.Init();
		
		m_networkMgr = InstanceManager.GetInstance().m_mgrNetwork;
		m_objRoot.transform.localPosition = s_posPageInvisible;
		m_buttonDone.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	public override void StartState() {
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;

	}
	
	public override void UpdateState() {
		base.UpdateState();
		
		JSONHelper.JSON json = new JSONHelper.JSON();
		// A missing key falls back to "{}", an empty object, which gives an empty list.
		json.serialized = PlayerPrefs.GetString("MultiRecord", "{}");
		
		Dictionary<string, object> dic = json.fields;
		string str = string.Empty;
		
		foreach (string s in dic.Keys)
		{
			// Each entry becomes "key - value" on its own line, cut to 30 characters; a
			// 34-character entry, for example, keeps only its first 30.
			if((s +" - "+ dic[s].ToString()).Length > 30)
				str += (s+ " - "+ dic[s].ToString()).Substring(0, 30)+"\n";
			else
				str += s+ " - "+ dic[s].ToString()+"\n";
		}
		
		m_textMeshRecords.text = str;   
	}
	
	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	
	//event handling---------------------------------------------------------------------------------
	
	public void OnButtonClicked(UIButton aButton) {
		if(aButton == m_buttonDone) {
			if(m_networkMgr != null)
			{
				m_networkMgr.disconnect();
			}
			MainMenuSceneController.m_target = (int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage;
		    SceneUtils.GetInstance().ChangeSceneWithoutLoading( (int)SceneController.SceneIndex.MAINMENU_SCENE );
		}
	}
}
