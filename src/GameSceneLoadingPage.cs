/*
 * Entry page of the game scene. On start it hides the radar, selects the first switch image, and
 * turns on either the skybox or the AR camera according to the profile's EnableSkyBox flag. Its
 * first update moves the page manager straight on to the start page.
 */
using UnityEngine;

public class GameSceneLoadingPage : Page {

	public UISwitchImage m_switchImage;
	public PageManager m_mgrPage;
	public Radar m_radar;
	public ARMode m_modeAR;
	public Profile m_profile;

	public MeshRenderer m_background; 	
	public MeshRenderer m_panel;

	protected override void Init() 
	{
		base.Init();
		m_objRoot.transform.localPosition = s_posPageInvisible;		
	}
	
	public override void StartState() 
	{
		base.StartState();
		m_objRoot.transform.localPosition = s_posPageVisible;
		m_switchImage.SetEnable(0);
		m_radar.Enabled = false;
		
		if (m_profile.EnableSkyBox) {
			m_modeAR.EnableSkybox();
			m_modeAR.DisableARCamera();
		} else {
			m_modeAR.DisableSkybox();
			m_modeAR.EnableARCamera();
		}
	}
	
	public override void UpdateState() 
	{
		base.UpdateState();
		m_mgrPage.ChangeState((int)GameSceneController.GameSceneGamePageIndex.StartPage);
	}
	
	public override void EndState() 
	{
		base.EndState();
		m_objRoot.transform.localPosition = s_posPageInvisible;
	}
}
