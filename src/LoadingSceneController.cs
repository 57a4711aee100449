/*
 * Opens the loading scene on its initial page, fixes the screen to landscape-left with all
 * autorotation off, and keeps the device from sleeping.
 */
using UnityEngine;

public class LoadingSceneController : SceneController {

	/// <summary>
	/// Page indices passed to the page manager.
	/// </summary>
	public enum LoadingScenePageIndex 
	{
		InitialPage = 0,
		HardwarePage = 1,
		LoadingPage = 2,
	};
	
	private void Start () 
	{
		m_mgrPage.ChangeState((int)LoadingScenePageIndex.InitialPage);
		Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	
	}
	
	private void Update () 
	{
	
	}
}
