/*
 * Provides a camera button that saves numbered screenshots and a back button that returns to the
 * menu scene. StartState picks the folder to check for existing files by platform, and the click
 * handler searches that folder for the first unused index before calling
 * Application.CaptureScreenshot.
 */
using UnityEngine;

public class GameSceneCameraPage : Page 
{
	public PageManager	m_mgrPage;
	
	public UIButton		m_buttonCamera;
	public UIButton		m_buttonBack;
	private WWW			www;
	/// <summary>
	/// Next screenshot index. It persists across presses and only ever increases.
	/// </summary>
	int					num;
	string				path;
	private Texture		image;

	protected override void Init()
	{
		base.Init();
		
		m_buttonCamera.OnUIButttonPressedHandler	+=	OnButtonClicked;
		m_buttonBack.OnUIButttonPressedHandler		+=	OnButtonClicked;
	}
	
	public override void StartState()
	{
		base.StartState();
		
		if (Application.platform == RuntimePlatform.Android)
		{
			// Android checks persistentDataPath, and the Windows editor checks the project folder
			// with "/Assets" removed.
			path = Application.persistentDataPath;
		}
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			path = Application.dataPath;
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			path = Application.dataPath;
			path = path.Replace("/Assets","");
		}
	}
	
	public override void UpdateState()
	{
		base.UpdateState();
	}
	
	public override void EndState()
	{
		base.EndState();
		
		
	}
	
	
	public void OnButtonClicked( UIButton aButton )
	{
		if( aButton == m_buttonCamera )
		{
			while (System.IO.File.Exists(path + "/screenshot" + num + ".png")) num++;
			Application.CaptureScreenshot("screenshot"+num+".png");
            // Moves past the index just requested, so the next press does not reuse it even if the
            // file is not yet on disk.
            num++;
		}
		if( aButton == m_buttonBack )
		{
			SceneUtils.GetInstance().ChangeSceneWithoutLoading(SceneState.MENU);
		}
	}
}
