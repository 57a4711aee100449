/*
 * Runs the main menu over a live camera background and routes its four buttons to single player,
 * multiplayer, the gallery and settings. Init initializes the Bluetooth plugin once per run
 * through the static flag in BluetoothManager. StartState restarts the camera coroutine, and
 * UpdateState puts the webcam texture on the background plane and quits on Escape. Every button
 * first calls StopCamera so the camera is not left running behind other pages.
 */
using UnityEngine;
using System.Collections;

public class MainMenuPage : Page {
	public UIButton m_btnSP;
    public UIButton m_btnMP;
	public UIButton m_btnMyGallery;
	public UIButton m_btnSettings;
	public PageManager m_mgrPage;
	public AudioManager m_AudioManager;
    public Profile m_profile;

	public MeshRenderer m_background;
    public MeshRenderer m_logo;

    private WebCamTexture m_webcamTexture;
    public GameObject m_PlaneMoviePlay_bg;

	protected override void Init() {
		base.Init ();
		m_objRoot.transform.localPosition = s_posPageInvisible;

		//All the methods be added to the pointer to listen to the event
        this.m_btnSP.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_btnMP.OnUIButttonClickedHandler += this.OnButtonClicked;
		this.m_btnMyGallery.OnUIButttonClickedHandler += this.OnButtonClicked;
		this.m_btnSettings.OnUIButttonClickedHandler += this.OnButtonClicked;

        // The flag is static, so returning to this page does not initialize again; a failed
        // initialize leaves it false, and the next Init retries.
        if (!BluetoothManager.initialized) {
            BluetoothManager.initialized = BLEPlugin.initialize();
        }
	}


	public override void StartState() {
		base.StartState ();
        // Stops an earlier PlayCamera still waiting on permission, so two textures are not
        // created.
        StopAllCoroutines();
		StartCoroutine (PlayCamera ());

		// Keep the z scale of the camera image plane positive
		Vector3 vecScale = this.m_PlaneMoviePlay_bg.transform.localScale;
		if (vecScale.z < 0) {
			vecScale.z *= -1;
		}
		this.m_PlaneMoviePlay_bg.transform.localScale = vecScale;

		m_objRoot.transform.localPosition = s_posPageVisible;
	}


	public override void UpdateState() {
		base.UpdateState ();

		// Update plane material to use the webcam
		this.m_PlaneMoviePlay_bg.renderer.material.mainTexture = m_webcamTexture;

		// Android back button quits
		if (Input.GetKey (KeyCode.Escape)) {
			// GetKey is true on every frame while the key is held.
			Application.Quit ();
		}
    }

	public override void EndState() {
		base.EndState ();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
	
	public void OnButtonClicked(UIButton aButton){
        if (aButton == this.m_btnSP) {
            StopCamera();

            this.m_AudioManager.PlayAudio("button_down");

            GameManager.m_isMultiplayer = false;
			// The first single-player start forces the tutorial and marks it shown, so later
			// starts go directly to target selection.
			if (m_profile.IsShownTutorial) {
                m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.SelectTargetsPage);
            } else {
                MainMenuHowToPlayPage.m_isForceMode = true;

                m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.HowToPlayPage);
                m_profile.IsShownTutorial = true;
            }
        } else if (aButton == this.m_btnMP) {
			this.m_AudioManager.PlayAudio("button_down");

			StopCamera();
			GameManager.m_isMultiplayer = true;
			m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.SelectTargetsPage);
        } else if (aButton == this.m_btnMyGallery) {
            StopCamera();

            this.m_AudioManager.PlayAudio("button_down");

			// Clears force mode so a later tutorial visit shows the normal buttons.
			MainMenuHowToPlayPage.m_isForceMode = false;
			m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.GalleryPage);
		} else if (aButton == this.m_btnSettings) {
            StopCamera();

            this.m_AudioManager.PlayAudio("button_down");
			m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.Settings);
		}
	}

	public IEnumerator PlayCamera()
	{
		yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
		if (Application.HasUserAuthorization(UserAuthorization.WebCam))
		{
            WebCamDevice[] devices = WebCamTexture.devices;
            // With no camera, the coroutine ends and m_webcamTexture stays null, which StopCamera
            // tolerates.
            if (devices.Length == 0) yield break;
            string deviceName = devices[0].name;

			m_webcamTexture = new WebCamTexture(deviceName, 960, 640, 60);
            m_webcamTexture.Play();
		}
	}

    public void StopCamera() {
        // Also cancels a PlayCamera still waiting on permission, so it cannot start the camera
        // after the page is left.
        StopAllCoroutines();
        if (m_webcamTexture != null) {
            m_webcamTexture.Stop();
        }
    }

}
