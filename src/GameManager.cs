/*
 * Holds scene mode flags and a list of AR trackable handlers, and exposes the instance through a
 * static accessor. getHandler indexes the list with the static m_Handler, so m_Handler must stay
 * within the list's range.
 */
using System.Collections.Generic;

using UnityEngine;

using Vuforia;

public class GameManager : MonoBehaviour {
    
    public static bool m_isHardwareGun;
    public bool m_isVuforiaMode;
    public static bool m_isMarkthreeMode;
    public static bool m_isMultiplayer = false;
    public List<DefaultTrackableEventHandler> m_ARHandlers = new List<DefaultTrackableEventHandler>();
    public static int m_Handler;

    /// <summary>
    /// Set in Awake, so GetInstance returns null before any Awake runs, and with several instances
    /// the last one awakened wins.
    /// </summary>
    private static GameManager instance;

    public static GameManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Start () {
	
	}
	
	void Update () {
	}
    
    public enum ARHandlerIndex
    {
        Boss_Handler = 0,
        Marker_1_Handler = 1,
        Marker_2_Handler,
        Marker_3_handler,
    }

    public DefaultTrackableEventHandler getHandler()
    {
        return m_ARHandlers[m_Handler];
    }
}
