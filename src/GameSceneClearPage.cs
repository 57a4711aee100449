/*
 * Shows the level-cleared result. On entry it stops the music, pauses the level, awards up to
 * three medals for the finished level and raises the saved unlock level. StartState also checks
 * whether the new unlock level crosses a gun's unlock threshold, and if so stores the gun index in
 * GameSceneUnlockPage.m_unlockGunIndex and sets m_shouldProceedToUnlockPage. proceedToNextLevel
 * then sends the player either to the unlock page or back to the menu scene. The share button
 * builds a message from the score and from whichever medal renderers are on.
 */
using UnityEngine;

public class GameSceneClearPage : Page
{
	public PageManager	m_mgrPage;

	public UIButton 	m_buttonReplay;
	public UIButton 	m_buttonFB;
	public UIButton 	m_buttonMainMenu;

	/// <summary>
	/// Guards proceedToNextLevel so that repeated button presses change state only once per
	/// StartState.
	/// </summary>
	private bool m_isProceedingToNextLevel;
	
	public TextMesh		m_textMeshPoints;
	public MeshRenderer m_medalPerfectRenderer;
	public MeshRenderer m_medalTimeRenderer;
	public MeshRenderer m_medalSPGunRenderer;
    public MeshRenderer m_panel;
    public MeshRenderer m_blackOverlay;
    public MeshRenderer m_textMission;
    public MeshRenderer m_textAccomplished;
	public MeshRenderer m_medalPerfectRendererOff;
	public MeshRenderer m_medalTimeRendererOff;
	public MeshRenderer m_medalSPGunRendererOff;
	public MeshRenderer m_textFast;
	public MeshRenderer m_textHidden;
	public MeshRenderer m_textNoDamage;
	public bool is_ARModel;

	public UIToast m_UIToast;

	LevelManager m_levelMgr;
	
	public TextMesh		m_textMeshGameOver1;
	public TextMesh		m_textMeshGameOver2;

	/// <summary>
	/// Set in StartState when a gun threshold is crossed. Both the Replay and Main Menu buttons
	/// read it.
	/// </summary>
	bool				m_shouldProceedToUnlockPage;
		
	protected override void Init()
	{
		base.Init();
		
		m_objRoot.transform.localPosition	=	Page.s_posPageInvisible;

		m_levelMgr = InstanceManager.GetInstance().m_mgrLevel;
		
		m_buttonReplay.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonFB.OnUIButttonClickedHandler += OnButtonClicked;
		m_buttonMainMenu.OnUIButttonClickedHandler += OnButtonClicked;
	}
	
	public override void StartState()
	{		
		base.StartState();

		m_objRoot.transform.localPosition	=	Page.s_posPageVisible;
		GameObject.Find("bgm").GetComponent<AudioSource>().Stop();
		InstanceManager.GetInstance().m_mgrAudio.PlayAudio("end audio");
		
		// pause everything
		m_levelMgr.PauseLevel();

		// Reset Medal Visibility

		m_medalPerfectRenderer.enabled  	= false;
		m_medalTimeRenderer.enabled     	= false;
		m_medalSPGunRenderer.enabled    	= false;
		// Cleared on each entry so that StartState alone decides which medals show.
		m_isProceedingToNextLevel			= false;
	
		m_shouldProceedToUnlockPage			=	false;

		bool isSPGunUnlockFirstTime	=	false;
		
		// Check if any medals are achieved
#region MedalUnlockCheck
		// Perfect Medal
		if (!InstanceManager.GetInstance().m_mgrGun.m_isHitByAliens)
		{
			GunManager.UnlockMedalPerfect(GameSceneGamePage.m_level);
			m_medalPerfectRenderer.enabled = true;
			m_medalPerfectRendererOff.enabled = false;
		}
		
		// Time Medal
		float totalTime = (Time.time - InstanceManager.GetInstance().m_mgrGun.m_levelStartTime - GameSceneGamePage.m_pauseTimeTotal);
		// Play time is wall time since the level started minus the total paused time. The limit is
		// 8 seconds per m_levelCount, so a count of 5 gives 40 seconds, and 39.5 seconds of play
		// earns the Time medal.
		float timeLimit = 8f * InstanceManager.GetInstance().m_mgrLevel.m_levelCount;
		
		if (totalTime <= timeLimit)
		{
			GunManager.UnlockMedalTime(GameSceneGamePage.m_level);
			m_medalTimeRenderer.enabled = true;
			m_medalTimeRendererOff.enabled = false;
		}

		// SPGun Medal
		if (InstanceManager.GetInstance().m_mgrGun.m_isHitSPGunItem)
		{
			GunManager.UnlockMedalSPGun(GameSceneGamePage.m_level);
			m_medalSPGunRenderer.enabled = true;
			m_medalSPGunRendererOff.enabled = false;
			
			// The ARM unlock is attempted only when ARM is not already unlocked. The local flag
			// records only a first-time unlock.
			if( !GunManager.IsARMUnlocked() )
			{
				if( GunManager.CheckAndUnlockARM() )
				{
					// ARM is unlocked for first time
					
					isSPGunUnlockFirstTime	=	true;
				}	
			}
		}
		
		// Update unlock level
		// Note, next level = current level + 1
		int currentUnlockLevel = PlayerPrefs.GetInt("unlock_level");
		// nextLevel is saved only when it exceeds the stored unlock level, so replaying an earlier
		// level never lowers progress.
		int nextLevel = GameSceneGamePage.m_level + 1;
		
		
		
		Debug.Log("cmd ClearPage currentUnlockLevel is : " + currentUnlockLevel + " nextLevel" + nextLevel);
		
		// Unlocked new level
		if (nextLevel > currentUnlockLevel)
		{
			PlayerPrefs.SetInt("unlock_level",nextLevel);	
			
			// Check for Bonus Pages
			if (currentUnlockLevel < InstanceManager.GetInstance().m_mgrGun.m_unlockLevelPlasamaBomb &&
				nextLevel >= InstanceManager.GetInstance().m_mgrGun.m_unlockLevelPlasamaBomb)
			{
				// The checks run from the highest gun index down and stop at the first threshold
				// crossed, so a clear that crosses two thresholds shows only the higher index. For
				// example, with a saved level of 3, a next level of 4 and an Electrocuter
				// threshold of 4, the index is 1.
				GameSceneUnlockPage.m_unlockGunIndex = 4;
				m_shouldProceedToUnlockPage = true;
			}
			else if (currentUnlockLevel < InstanceManager.GetInstance().m_mgrGun.m_unlockLevelLazatron &&
				nextLevel >= InstanceManager.GetInstance().m_mgrGun.m_unlockLevelLazatron)
			{
				GameSceneUnlockPage.m_unlockGunIndex = 3;
				m_shouldProceedToUnlockPage = true;
			}
			else if (currentUnlockLevel < InstanceManager.GetInstance().m_mgrGun.m_unlockLevelProtonicGrenade &&
				nextLevel >= InstanceManager.GetInstance().m_mgrGun.m_unlockLevelProtonicGrenade)
			{
				GameSceneUnlockPage.m_unlockGunIndex = 2;
				m_shouldProceedToUnlockPage = true;
			}
			else if (currentUnlockLevel < InstanceManager.GetInstance().m_mgrGun.m_unlockLevelElectrocuter &&
				nextLevel >= InstanceManager.GetInstance().m_mgrGun.m_unlockLevelElectrocuter)
			{
				GameSceneUnlockPage.m_unlockGunIndex = 1;
				m_shouldProceedToUnlockPage = true;
			}
			
		}
		
		#endregion
	}
	
	public override void UpdateState()
	{
		base.UpdateState();
	}
	
	private void proceedToNextLevel()
	{
		if (!m_isProceedingToNextLevel)
		{
			m_isProceedingToNextLevel	=	true;
			
			// check if need to proceed to unlock page
			if (m_shouldProceedToUnlockPage)
			{
				// On this path the scene and the static level are left as they are, and the unlock
				// page takes over.
				m_mgrPage.ChangeState(PageState.UNLOCK);
			}
			else
			{
				MainMenuSceneController.m_target = (int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage;			
				// The static level is reset after the scene change is requested. GameSceneGamePage
				// loads it again from the saved unlock level when it first starts.
				SceneUtils.GetInstance().ChangeSceneWithoutLoading( SceneState.MENU );

				// Reset Game Level to 0
				GameSceneGamePage.m_level = 0;
			}
		}
	}
	
	public override void EndState()
	{
		base.EndState();
		
		m_objRoot.transform.localPosition	=	Page.s_posPageInvisible;
	}
	
	public void OnButtonClicked( UIButton aButton )
	{
		if( aButton == m_buttonReplay )
		{
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");

			// When a gun was just unlocked, Replay leads to the unlock page instead of replaying.
			if (m_shouldProceedToUnlockPage)
				proceedToNextLevel();
			else
				SceneUtils.GetInstance().ChangeSceneWithoutLoading( SceneState.Replay );
		}
		// This is a separate if from the Replay check above, and the Facebook branch below pairs
		// with it.
		if( aButton == m_buttonMainMenu )
		{
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");

			proceedToNextLevel();
		}
		else if( aButton == m_buttonFB )
		{
			string otherHighScoreText = string.Empty;
			// The medal text comes from the "on" renderers that StartState enabled. For example,
			// Perfect plus Hidden Object gives "Earned Perfect Health, Hidden Object medals!",
			// while a single medal ends in " medal!".
			if (m_medalPerfectRenderer.enabled || m_medalTimeRenderer.enabled || m_medalSPGunRenderer.enabled)
			{
				otherHighScoreText = "Earned ";
				int counter = 0;
				if (m_medalPerfectRenderer.enabled)
				{
					otherHighScoreText += "Perfect Health";
					counter++;
				}
				if (m_medalTimeRenderer.enabled)
				{
					if (counter == 0)
					{
						otherHighScoreText += "Fast Gamer";
					}
					else
					{
						otherHighScoreText += ", Fast Gamer";
					}
					counter++;
				}
				if (m_medalSPGunRenderer.enabled)
				{
					if (counter == 0)
					{
						otherHighScoreText += "Hidden Object";
					}
					else
					{
						otherHighScoreText += ", Hidden Object";
					}
					counter++;
				}
				
				if (counter == 1)
				{
					otherHighScoreText += " medal!";
				}
				else
				{
					otherHighScoreText += " medals!";
				}
			}
			// The level is shown 1-based: a stored level of 0 appears as level 1.
			string Message = "I got " +  InstanceManager.GetInstance().m_scoreBox.Score + " points in ARliens level " + (GameSceneGamePage.m_level+1) + "! " + otherHighScoreText;
			FacebookManager.OpenFeedDialog(Message);
			// The toast repeats the shared text, and disappear set to false keeps it on screen.
			m_UIToast.message = Message;
			m_UIToast.disappear = false;
		}
	}
}
