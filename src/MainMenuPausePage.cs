/*
 * A menu page that is shown and hidden by moving its root between a visible and an invisible
 * position as the page manager starts and ends its state. On entry, two optional switch buttons
 * are set from the profile's sky box and 360-degree flags. Clicks on four plain buttons play the
 * same sound and change the page manager's state to another main menu page. Back also first writes
 * the switch states into the profile.
 */
using UnityEngine;

public class MainMenuPausePage : Page
{
    private int m_currentPage;

    public PageManager m_mgrPage;
    public Language defaultLanguage = Language.English;
    // ui buttons
    public UIButton m_buttonBack;
    public UISwitchButton m_buttonSpaceView;
    public UISwitchButton m_button360degree;
    public UIButton m_buttonAboutus;
    public UIButton m_buttonTheGun;
    public UIButton m_buttonHardWare;
    
    
    public GameObject m_page1;
    
    public GameObject m_page2;
    
    public Profile m_profile;
    /// <summary>
    /// Only the four plain buttons are subscribed to DidButtonClicked; the switches are read, never
    /// listened to.
    /// </summary>
    protected override void Init()
    {
        base.Init();
        // hide pages
        m_objRoot.transform.localPosition = Page.s_posPageInvisible;
        
        // listen to ui button delegates
        m_buttonBack.OnUIButttonClickedHandler +=  DidButtonClicked;
        m_buttonAboutus.OnUIButttonClickedHandler +=  DidButtonClicked;
        m_buttonTheGun.OnUIButttonClickedHandler +=  DidButtonClicked;
        m_buttonHardWare.OnUIButttonClickedHandler +=  DidButtonClicked;
        
        // The first sub-page starts active and the second inactive, together with all their
        // children.
        m_page1.SetActiveRecursively(true);
        m_page2.SetActiveRecursively(false);
        
    }

    public override void StartState()
    {
        base.StartState();
        m_objRoot.transform.localPosition = Page.s_posPageVisible;
        // A switch left unassigned is skipped here and on Back, so its profile flag keeps whatever
        // value it had.
        if(m_buttonSpaceView != null){
            if(m_profile.EnableSkyBox){
                m_buttonSpaceView.ButtonSwitchState = UISwitchButton.SwitchState.On;
            }else{
                m_buttonSpaceView.ButtonSwitchState = UISwitchButton.SwitchState.Off;
            }
        }
        
        if(m_button360degree != null){
            if(m_profile.Enable360Degree){
                m_button360degree.ButtonSwitchState = UISwitchButton.SwitchState.On;
            }else{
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
        // Hiding works by moving the root off-screen, not by deactivating objects.
        m_objRoot.transform.localPosition = Page.s_posPageInvisible;
    }
    
    /// <summary>
    /// Matches the sender by reference against each button field; a sender equal to none of them
    /// does nothing.
    /// </summary>
    public void DidButtonClicked(UIButton aButton) {

        if (aButton == m_buttonBack) {
            // play button sound
            m_AudioManager.PlayAudio ("button_down");
            // The toggles reach the profile only here, before returning to the main menu page.
            // Leaving through the other buttons keeps the profile's earlier values.
            RefreshSpaceView();
            Refresh360Degree();
            // prepare for state changes
            m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage);
        } else if (aButton == m_buttonAboutus) {
            // play button sound
            m_AudioManager.PlayAudio ("button_down");
            m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.AboutUs);
        } else if (aButton == m_buttonTheGun) {
            // play button sound
            m_AudioManager.PlayAudio ("button_down");
            m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.TheGun);
        } else if (aButton == m_buttonHardWare) {
            m_AudioManager.PlayAudio ("button_down");
            m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.HardwarePage);
        }
    }
    private void RefreshSpaceView () {
        if(m_buttonSpaceView != null){
            // For example, a switch left On while the page is open sets EnableSkyBox to true when
            // Back is pressed.
            switch(m_buttonSpaceView.ButtonSwitchState){
            case UISwitchButton.SwitchState.On:
                m_profile.EnableSkyBox = true;
                break;
            case UISwitchButton.SwitchState.Off:
                m_profile.EnableSkyBox = false;
                break;
            }
        }
    }
    private void Refresh360Degree () {
        
        if(m_button360degree != null){
            switch(m_button360degree.ButtonSwitchState){
            case UISwitchButton.SwitchState.On:
                m_profile.Enable360Degree = true;
                break;
            case UISwitchButton.SwitchState.Off:
                m_profile.Enable360Degree = false;
                break;
            }
        }
    }
    
    /// <summary>
    /// Every click branch calls this without a null check, so it must be assigned.
    /// </summary>
    public AudioManager m_AudioManager;
    public MeshRenderer m_logo;
    public MeshRenderer m_panel;
    
    public MeshRenderer m_enable360Text;
    public MeshRenderer m_enableCameraText;
}
