/*
 * Shows a static hardware page whose only button returns to the settings page; it appears and
 * hides by moving its root between the base class's visible and invisible positions.
 */
using UnityEngine;

public class MainMenuHardwarePage : Page {
    public PageManager m_mgrPage;
    public UIButton m_buttonBack;

    protected override void Init() {
        base.Init();
        m_objRoot.transform.localPosition = s_posPageInvisible;

        //All the methods be added to the pointer to listen to the event
        this.m_buttonBack.OnUIButttonClickedHandler += this.OnButtonClicked;
    }

    public override void StartState() {
        base.StartState();
        m_objRoot.transform.localPosition = s_posPageVisible;
    }

    public override void UpdateState() {
        base.UpdateState();
    }

    public override void EndState() {
        base.EndState();
        m_objRoot.transform.localPosition = s_posPageInvisible;
    }
	

    void OnButtonClicked(UIButton aButton) {
        if (aButton == this.m_buttonBack) {
            // This back button plays no sound.
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.Settings);
        } 
    }
}
