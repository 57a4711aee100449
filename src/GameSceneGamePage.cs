/*
 * Runs the in-game HUD and input for the gameplay page. Init caches the gun, level and score
 * managers and subscribes to BLEManager.firedEvent. StartState starts the wave for the saved
 * unlock level only on first entry, while every entry resumes the level and adds any open pause
 * interval to m_pauseTimeTotal. Each UpdateState refreshes the HP bar, the reload and
 * hidden-object hints, the glass-crack overlays and the target marker, treats a sharp gyro
 * movement as a reload, and switches to the game-over or clear page. Shots come from the on-screen
 * buttons or from BLE values, where 1 fires and 2 switches gun.
 */
using UnityEngine;

public class GameSceneGamePage : Page
{
    public PageManager m_mgrPage;
    public UIButton m_buttonPause;
    public UIButton m_buttonShoot;
    public UIButton m_buttonSwitch;
	public UISwitchImage m_switchImage;
    public UISwitchImage m_secondaryGunSwitchImage;
    public Radar m_radar;
    public HPBar m_bar;
    public UIImage m_targetOff;
    public UIImage m_targetOn;
    public GyroAttitude m_gyroAttitude;
    public Profile m_profile;
    public GameObject m_score;
    public TextMesh m_bulletTextMesh;
    public Renderer m_reloadRenderer;
	public Renderer m_gotHiddenObjectRenderer;
	/// <summary>
	/// Ensures the hidden-object text appears at most once per game. m_hiddenObjectCounter counts
	/// the frames it has been shown.
	/// </summary>
	bool m_didShowHiddenObjectText;
	int m_hiddenObjectCounter;

    private GunManager m_player;
    private LevelManager m_levelMgr;
    private ScoreManager m_scoreMgr;
    private bool pressed;
    private bool m_isGameStarted;
	public Renderer m_ARHints;
    /// <summary>
    /// Static so that the clear page can subtract paused time from the level's play time. It is
    /// reset on the first start.
    /// </summary>
    public static float m_pauseTimeTotal;
    private float m_pauseTime;
    /// <summary>
    /// The last four gyro y samples, and in m_gyroBufX the x samples, with the oldest at index 0.
    /// They shift one slot every frame.
    /// </summary>
    private float[] m_gyroBuf = new float[4];
    private float[] m_gyroBufX = new float[4];
    private bool m_isPausing;
    public GlassCrash m_glassCrash;
    public GlassCrash m_glassCrash2;

    public MeshRenderer m_imgRadar;
	private int m_gunValue,m_selectedGun;
	
	/// <summary>
	/// Static level index that the clear and game-over pages use for medals and share text. The
	/// first start loads it from the "unlock_level" preference.
	/// </summary>
	public static int m_level = 0;
	
	public System.Collections.Generic.List<Renderer> m_ARHintsList = new System.Collections.Generic.List<Renderer>();
    
    protected override void Init()
    {
        base.Init();

		Application.targetFrameRate = 30;

        m_player = InstanceManager.GetInstance().m_mgrGun;
        m_levelMgr = InstanceManager.GetInstance().m_mgrLevel;
        m_scoreMgr = InstanceManager.GetInstance().m_mgrScore;
		// Overwrites the "MultiRecord" preference with an empty JSON object on every Init.
		PlayerPrefs.SetString("MultiRecord", "{}");

		m_switchImage.SetEnable(m_player.CurrentGunIndex);
        m_secondaryGunSwitchImage.SetEnable(m_player.InactiveGunIndex);

        m_objRoot.transform.localPosition = Page.s_posPageInvisible;
		
        m_buttonPause.OnUIButttonClickedHandler 				+= OnButtonClicked;
        m_buttonSwitch.OnUIButttonClickedHandler 				+= OnButtonClicked;
        m_buttonShoot.OnUIButttonClickedHandler 				+= OnButtonClicked;
        m_buttonShoot.OnUIButttonPressedHandler += OnButtonPressed;
		
		BLEManager.firedEvent += firedEvent;
		
		m_isGameStarted = false;

		if(GameManager.GetInstance().m_isVuforiaMode) {
			foreach (Renderer renderer in m_ARHintsList)
			{
				renderer.enabled = false;
			}
			// In Vuforia mode only the hint at index GameManager.m_Handler stays enabled, so that
			// index must fall inside m_ARHintsList.
			m_ARHints = m_ARHintsList[GameManager.m_Handler];
			m_ARHints.enabled = true;
		}
    }
    
	public override void StartState()
    {
        base.StartState();
        // Only this block sets m_isGameStarted, so coming back from the pause page skips the wave
        // setup and the bullet refills.
        if ( !m_isGameStarted )
        {
            m_isGameStarted			= true;
            m_pauseTimeTotal		= 0f;
            m_isPausing				= false;
			m_hiddenObjectCounter	= 0;
			m_didShowHiddenObjectText	=	false;
            m_level					= PlayerPrefs.GetInt("unlock_level");
				
            m_levelMgr.StartWave(m_level);

            m_glassCrash.hideGlassCrash();
            m_glassCrash2.hideGlassCrash();
            
            m_player.refillBulletbaseOnCurrentGun();
            m_player.refillSecondaryBullet();
        }

        if (m_isPausing)
        {
            m_isPausing = false;
            // For example, pausing at 12.0 s and resuming at 20.5 s adds 8.5 s to the total.
            m_pauseTimeTotal += Time.time - m_pauseTime;
        }

		m_switchImage.SetEnable(m_player.CurrentGunIndex);
        m_secondaryGunSwitchImage.SetEnable(m_player.InactiveGunIndex);
        m_gyroAttitude.m_isEnableSkybox 	= m_profile.EnableSkyBox;
        m_objRoot.transform.localPosition 	= Page.s_posPageVisible;
        m_radar.Enabled 					= true;
        m_levelMgr.ResumeLevel();

    }

	public override void UpdateState()
	{
		base.UpdateState();
		m_bar.NormalizedValue = m_player.HP / m_player.m_hpMax;

        for (int a = 0; a < m_gyroBuf.Length - 1; a++)
        {
            m_gyroBuf[a] = m_gyroBuf[a + 1];
            m_gyroBufX[a] = m_gyroBufX[a + 1];
        }

        m_gyroBuf[m_gyroBuf.Length - 1] = Input.gyro.attitude.y;
        m_gyroBufX[m_gyroBufX.Length - 1] = Input.gyro.attitude.x;

        // A change of 0.2 or more in y or x attitude between the oldest and newest sample, three
        // frames apart, counts as a reload gesture. It refills bullets and plays the reload sound,
        // and it repeats every frame while the difference lasts.
        if (Mathf.Abs(m_gyroBuf[m_gyroBuf.Length - 1] - m_gyroBuf[0]) >= 0.2f || Mathf.Abs(m_gyroBufX[m_gyroBufX.Length - 1] - m_gyroBufX[0]) >= 0.2f)
        {
            m_player.refillBulletbaseOnCurrentGun();
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("gun_reload");
        }

		m_bulletTextMesh.text = m_player.m_bulletCount.ToString();

		// An empty magazine shows the reload hint and hides the hidden-object text early. That
		// text does not return, because m_didShowHiddenObjectText stays true.
		if (m_player.m_bulletCount == 0)
		{
			m_reloadRenderer.enabled = true;
            m_gotHiddenObjectRenderer.enabled = false;
		}
		else
		{
			m_reloadRenderer.enabled = false;
            
            if (!m_didShowHiddenObjectText && m_player.m_isHitSPGunItem)
            {
				m_didShowHiddenObjectText = true;
                m_gotHiddenObjectRenderer.enabled = true;
				m_hiddenObjectCounter = 0;
            }
            
            if (m_gotHiddenObjectRenderer.enabled)
            {
				// The text hides after 100 UpdateState frames with bullets left, which is about
				// 3.3 s at the 30 fps set in Init.
				if (m_hiddenObjectCounter >= 100)
				{
					m_gotHiddenObjectRenderer.enabled = false;
				}
				else
				{
					m_hiddenObjectCounter++;
				}
			}
		}

        if (m_player.m_shouldGlassCrash)
        {
            // The flag is consumed here, so each hit is handled once.
            m_player.m_shouldGlassCrash = false;

            float hpRatio = m_player.HP / m_player.m_hpMax;

            // A hit at or below 60% HP shows the first crack. The second crack needs 30% or less
            // and the first already showing. For example, a ratio of 0.25 with neither crack shown
            // shows only the first, and the second appears on a later hit.
            if (hpRatio <= 0.6f && !m_glassCrash.m_isShowingGlassCrash)
            {
                m_glassCrash.showGlassCrash();
            }
            else if (hpRatio <= 0.3f && !m_glassCrash2.m_isShowingGlassCrash)
            {
                m_glassCrash2.showGlassCrash();
            }
        }

        // Check for game win or lose condition
        if (IsGameOver())
        {
			// Game over is checked first, so if the player dies in the same frame the level
			// clears, the game-over page is chosen.
			m_mgrPage.ChangeState(PageState.GAME_OVER);
        }
        
		else if (IsGameWin())
		{
			m_mgrPage.ChangeState(PageState.CLEAR);
		}
		
        // Update Target
        if (LaserManager.IsTargettedEnemy())
        {
            m_targetOff.IsVisible = false;
            m_targetOn.IsVisible = true;
        }
        else
        {
            m_targetOff.IsVisible = true;
            m_targetOn.IsVisible = false;
        }
		
		// While the last BLE value was 1 and the current gun is automatic, a shot is fired every
		// frame until BLE sends a different value.
		if (m_gunValue == 1 && m_player.m_currentGun.m_autoGun)
		{
            m_player.Shoot();
		}
	}
	
	public override void EndState()
	{
		base.EndState();
		
		m_objRoot.transform.localPosition	=	Page.s_posPageInvisible;
		m_radar.Enabled						=	false;
	}
	
	void OnDestroy()
	{
		// Unsubscribes from the static BLE event so a destroyed page no longer receives it.
		BLEManager.firedEvent -= firedEvent;
	}

	void firedEvent(int gunValue)
	{	
		// Input is ignored once the game is won or lost, and m_gunValue keeps its old value.
		if (IsGameWin() || IsGameOver())
		{
			return;
		}
		
		// Stored so that UpdateState can keep firing an automatic gun while the trigger value
		// remains 1.
		m_gunValue = gunValue;
		
		if (gunValue == 1)//trigger 
		{
            m_player.Shoot();
		}
		else if (gunValue == 2)//+1
		{
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("gun_reload");
            m_player.NextGun();
            m_switchImage.SetEnable(m_player.CurrentGunIndex);
            m_secondaryGunSwitchImage.SetEnable(m_player.InactiveGunIndex);
		}
		
	}

	public bool IsGameOver()
	{
		return m_player.IsDie();
	}
	
	public bool IsGameWin()
	{
		return m_levelMgr.IsLevelClear();
	}

	public void OnButtonPressed( UIButton aButton )
	{
        if (aButton == m_buttonShoot && m_player.m_currentGun.m_autoGun)
        {
            m_player.Shoot();
        }
	}
	
	public void OnButtonClicked( UIButton aButton )
	{
        if (aButton == m_buttonPause)
        {
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("button_down");
            m_levelMgr.PauseLevel();
            m_mgrPage.ChangeState(PageState.PAUSE);
            // The pause start time is recorded here, and StartState adds the elapsed time to
            // m_pauseTimeTotal when the page resumes.
            m_pauseTime = Time.time;
            m_isPausing = true;
        }
        else if (aButton == m_buttonShoot)
        {
            m_player.Shoot();
        }
        else if (aButton == m_buttonSwitch)
        {
            InstanceManager.GetInstance().m_mgrAudio.PlayAudio("gun_reload");
			
			m_selectedGun++;
			// Cycles from 0 to 4 and wraps back to 0 after 4.
			if (m_selectedGun >= 5) m_selectedGun = 0;
			
            // Both switch images are refreshed after NextGun so they show the new current and
            // inactive guns.
            m_player.NextGun();
            m_switchImage.SetEnable(m_player.CurrentGunIndex);
            m_secondaryGunSwitchImage.SetEnable(m_player.InactiveGunIndex);
        }
    }
}
