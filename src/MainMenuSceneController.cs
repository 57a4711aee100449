/*
 * Opens the main menu scene on the page named by the static m_target, then locks the screen to
 * landscape left, keeps it awake and turns on the gyroscope.
 */
using UnityEngine;

public class MainMenuSceneController : SceneController {
    /// <summary>
    /// Each member's position is the int passed to ChangeState, so reordering changes which page
    /// every caller opens.
    /// </summary>
    public enum MainMenuScenePageIndex {
        MainMenuPage,
        LoadingPage,
        HowToPlayPage,
        Settings,
        AboutUs,
        TheGun,
        SelectTargetsPage,
        HardwarePage,
        GalleryPage,
	    CameraPlayPage
    }

    public static int m_target = 0;

    void Start () {
		m_mgrPage.ChangeState(m_target);
		// Reset so the next load opens MainMenuPage unless m_target is set again beforehand.
		m_target = 0;

		Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;

        // Turn off screen lock
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Gyro
        Input.gyro.enabled = true;
    }
	
	void Update () {
	}
}
