/*
 * Shows an informational page reached from settings and routes its three buttons. Back returns to
 * the settings page, main menu returns to the main page, and the third opens an external web page.
 * Like the other pages, it is hidden and shown by moving its root object between the base class's
 * invisible and visible positions rather than by deactivating it.
 */
using UnityEngine;

public class MainMenuAboutUsPage : Page {
    public PageManager m_mgrPage;
    public UIButton m_buttonBack;
    public UIButton m_buttonMainMenu;
	public UIButton m_buttonAbout;
	public AudioManager m_AudioManager;

    public MeshRenderer m_background;
    public MeshRenderer m_logo;
    public MeshRenderer m_panel;


	protected override void Init() {
		base.Init ();
		// Starts off-screen; StartState brings it into view.
		m_objRoot.transform.localPosition = s_posPageInvisible;

        //All the methods be added to the pointer to listen to the event
        this.m_buttonBack.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonMainMenu.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonAbout.OnUIButttonClickedHandler += this.OnButtonClicked;
	}


	public override void StartState() {
		base.StartState ();
		m_objRoot.transform.localPosition = s_posPageVisible;
	}


	public override void UpdateState() {
		base.UpdateState ();
	}


	public override void EndState() {
		base.EndState ();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public void OnButtonClicked(UIButton aButton){
		if(aButton == this.m_buttonBack){
			m_AudioManager.PlayAudio("button_down");
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.Settings);
		}else if(aButton == this.m_buttonMainMenu){
            m_AudioManager.PlayAudio("button_down");
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage);
        } else if (aButton == this.m_buttonAbout) {
            // Only this branch plays no click sound, and it does not call ChangeState, so this
            // page remains the current state.
            Application.OpenURL("http://www.facebook.com/samplepage");
			
		}
	}
}
