/*
 * Shows a two-page tutorial with arrow buttons, or in force mode as a tap-through that leads
 * straight to target selection. The static m_isForceMode is set by the main menu before the page
 * opens. StartState hides the buttons to match, and SelectCurrentPage toggles the page renderers
 * and, outside force mode, which arrow is visible. In force mode, UpdateState counts frames and
 * advances on a touch.
 */
using UnityEngine;

public class MainMenuHowToPlayPage : Page {
	/// <summary>
	/// Static so the main menu can set it before changing state; it stays set until something
	/// assigns it again.
	/// </summary>
	public static bool m_isForceMode = false;
	
    public PageManager m_mgrPage;
    public AudioManager m_AudioManager;
    public UIButton m_btnBack;

    public UIButton m_btnArrowRight;
    public UIButton m_btnArrowLeft;

    public Renderer m_page1;
    public Renderer m_page2;

    private int m_currentPage = 0;

	// For touch screen after tutorial force mode
	private int m_touchScreenBuffer = 0;


	protected override void Init() {
		base.Init ();
		m_objRoot.transform.localPosition = s_posPageInvisible;

		//All the methods be added to the pointer to listen to the event
		this.m_btnBack.OnUIButttonClickedHandler += this.OnButtonClicked;

        this.m_btnArrowRight.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_btnArrowLeft.OnUIButttonClickedHandler += this.OnButtonClicked;
	}


	public override void StartState() {
		base.StartState ();
		m_objRoot.transform.localPosition = s_posPageVisible;

        m_currentPage = 0;

		if (m_isForceMode) {
			this.m_btnArrowRight.gameObject.SetActiveRecursively (false);
			this.m_btnArrowLeft.gameObject.SetActiveRecursively (false);
			this.m_btnBack.gameObject.SetActiveRecursively (false);
		} else {
			// Only the back button is restored here; the arrows are set by SelectCurrentPage.
			this.m_btnBack.gameObject.SetActiveRecursively (true);
		}

        this.SelectCurrentPage();
	}


	public override void UpdateState() {
		base.UpdateState ();

		// Check if touching then go to next page
		if (m_isForceMode) {
			if (m_touchScreenBuffer >= 10) {
				if (Input.touchCount >= 1) {
					this.m_AudioManager.PlayAudio ("button_down");

					if (m_currentPage == 0) {
						m_currentPage = 1;
						this.SelectCurrentPage();

						// Reset so the same touch does not immediately also leave page 2; another
						// 10 updates must pass first.
						m_touchScreenBuffer = 0;
					} else {
						// In force mode the second tap ends the tutorial at target selection, not
						// at the main menu.
						m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.SelectTargetsPage);
					}
				}
			} else {
				m_touchScreenBuffer += 1;
			}				
		}
	}


	public override void EndState() {
		base.EndState ();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public void OnButtonClicked(UIButton aButton){
		if(aButton == this.m_btnBack){
			this.m_AudioManager.PlayAudio("button_back");
			m_mgrPage.ChangeState ((int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage);
		}
		else if (aButton == this.m_btnArrowLeft) {
			this.m_AudioManager.PlayAudio("button_down");

            m_currentPage = 0;
            this.SelectCurrentPage();
		}
		else if (aButton == this.m_btnArrowRight) {
			this.m_AudioManager.PlayAudio("button_down");

            m_currentPage = 1;
            this.SelectCurrentPage();
        }
	}

    /// <summary>
    /// Only the values 0 and 1 change anything; any other page number leaves the renderers as they
    /// are.
    /// </summary>
    public void SelectCurrentPage() {
        if (m_currentPage == 0) {
            m_page1.enabled = true;
            m_page2.enabled = false;

			if (!m_isForceMode) {
	            this.m_btnArrowRight.gameObject.SetActiveRecursively(true);
	            this.m_btnArrowLeft.gameObject.SetActiveRecursively(false);
			}
        }
        else if (m_currentPage == 1) {
            m_page1.enabled = false;
            m_page2.enabled = true;

			if (!m_isForceMode) {
	            this.m_btnArrowRight.gameObject.SetActiveRecursively(false);
	            this.m_btnArrowLeft.gameObject.SetActiveRecursively(true);
			}
        }
    }
}
