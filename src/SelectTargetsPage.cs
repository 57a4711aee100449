/*
 * Init hides the root and subscribes the back and marker buttons once. Starting and ending the
 * page move the root on and off screen, and a click changes the main menu's page.
 */
using UnityEngine;

/// <summary>
/// Main-menu target selection: a marker sets GameManager.m_Handler and opens the loading page.
/// </summary>
public class SelectTargetsPage : Page {

	public PageManager m_mgrPage;
	public UIButton m_buttonBack;
	// Indexed by GameManager.ARHandlerIndex.
	public UIButton[] m_buttonMarkers;

	protected override void Init() {
		base.Init();
		m_objRoot.transform.localPosition = s_posPageInvisible;

		m_buttonBack.OnUIButttonClickedHandler += OnButtonClicked;
		foreach(UIButton button in m_buttonMarkers) {
			button.OnUIButttonClickedHandler += OnButtonClicked;
		}
	}

	public override void StartState() {
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;
	}

	public override void EndState() {
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}

	public void OnButtonClicked(UIButton aButton) {
		if(aButton == m_buttonBack) {
			m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage);
		}
		else {
			// The marker's position in the array becomes the handler index, and a button not in
			// the array gives -1.
			GameManager.m_Handler = System.Array.IndexOf(m_buttonMarkers, aButton);
			m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.LoadingPage);
		}
	}
}
