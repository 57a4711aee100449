/*
 * Keeps the player's settings (skybox, 360-degree and tutorial-shown flags) and a list of saved
 * target filenames, and mirrors them into PlayerPrefs. Start sets defaults and then LoadProfile
 * overwrites each flag only when its key is stored, so a missing key keeps its default. Flags are
 * stored as ints: 1 reads back as true and any other value reads as false. The target list goes
 * through PlayerPrefsX string arrays, and every property setter or target edit writes to storage
 * straight away.
 */
using UnityEngine;
using System.Collections.Generic;

public class Profile : MonoBehaviour {

    // Player Pref ID
    private const string Enable_SkyBox = "IsEnableSkybox";
    private const string Enable_360Degree = "IsEnable360Degree";
    private const string Enable_Tutorial = "IsShownTutorial";
	private const string Saved_Targets = "Saved_Targets";


    // Use this for initialization
    void Start () {
        m_isEnableSkyBox = false;
        m_isEnable360Degree = true;
        m_isShownTutorial = false;
        // An empty array, so the field is not null before loading.
        m_Targets = new string[0];


        // Loading must come after the defaults above, because it only replaces values whose keys
        // exist.
        LoadProfile();
    }

    // Update is called once per frame
    void Update () {
	
	}

    /// <summary>
    /// ----- From PlayerPrefs -----
    /// </summary>
    //=============================================================
    private void LoadProfile()
    {
        if (PlayerPrefs.HasKey(Enable_SkyBox))
        {
            m_isEnableSkyBox = (PlayerPrefs.GetInt(Enable_SkyBox) == 1);	
        }

        if (PlayerPrefs.HasKey(Enable_360Degree))
        {
            m_isEnable360Degree = (PlayerPrefs.GetInt(Enable_360Degree) == 1);	
        }

        if (PlayerPrefs.HasKey(Enable_Tutorial))
        {
            m_isShownTutorial = (PlayerPrefs.GetInt(Enable_Tutorial) == 1);
        }
		
		// This is not guarded by HasKey, so whatever GetStringArray returns for the key replaces
		// the empty default.
		m_Targets = PlayerPrefsX.GetStringArray (Saved_Targets);

    }

	//=============================================================

	public void addTarget(string filename)
	{
		// Re-reads the stored array instead of trusting m_Targets, so stored data decides what
		// gets extended.
		m_Targets = PlayerPrefsX.GetStringArray (Saved_Targets);
		List<string> tList = new List<string>(m_Targets);

		// Duplicates are not checked, so adding the same filename twice stores it twice.
		tList.Add (filename);


		m_Targets = tList.ToArray ();
		PlayerPrefsX.SetStringArray (Saved_Targets, m_Targets);


	}

	public void deleteTarget(string filename)
	{
		m_Targets = PlayerPrefsX.GetStringArray (Saved_Targets);
		List<string> tList = new List<string>(m_Targets);

		// List.Remove drops only the first match and does nothing if the name is absent, yet the
		// list is still written back.
		tList.Remove (filename);

		m_Targets = tList.ToArray ();
		PlayerPrefsX.SetStringArray (Saved_Targets, m_Targets);
	}

    //=============================================================
	public string[] SavedTargets
	{
		get{
			return m_Targets;
		}
		// Assigning replaces the whole stored list at once.
		set{
			m_Targets = value;
			PlayerPrefsX.SetStringArray(Saved_Targets, m_Targets);
		}
	}
	//=============================================================
    public bool EnableSkyBox
    {
        get
        {
            return m_isEnableSkyBox;
        }
        set
        {
            m_isEnableSkyBox = value;
            // Writes 1 or 0, matching the == 1 test in LoadProfile.
            if (m_isEnableSkyBox)
            {
             PlayerPrefs.SetInt(Enable_SkyBox, 1);                
            }
            else
            {
                PlayerPrefs.SetInt(Enable_SkyBox, 0);
            }
        }
    }

    //=============================================================
    public bool Enable360Degree
    {
        get
        {
            return m_isEnable360Degree;
        }
        set
        {
            m_isEnable360Degree = value;
            if (m_isEnable360Degree)
            {
                PlayerPrefs.SetInt(Enable_360Degree, 1);
            }
            else
            {
                PlayerPrefs.SetInt(Enable_360Degree, 0);
            }
        }
    }

    //=============================================================
    public bool IsShownTutorial
    {
        get
        {
            return m_isShownTutorial;
        }
        set
        {
            m_isShownTutorial = value;
            if (m_isShownTutorial)
            {
                PlayerPrefs.SetInt(Enable_Tutorial, 1);
            }
            else
            {
                PlayerPrefs.SetInt(Enable_Tutorial, 0);
            }
        }
    }


    public string DeviceName
    {
        get
        {
            // Read live from the device each time and never stored in PlayerPrefs.
            return SystemInfo.deviceModel;
        }
    }

    /// <summary>
    /// parameter
    /// </summary>
    bool m_isEnableSkyBox;
    bool m_isEnable360Degree;
    bool m_isShownTutorial;
    bool m_isEnableNightVision;

    
    private string[] m_Targets;
}
