/*
 * Shows or hides two crash overlay objects together by toggling their renderers, recording
 * visibility in m_isShowingGlassCrash and resetting m_glassCrashCounter on each change.
 */
using UnityEngine;

public class GlassCrash : MonoBehaviour {

	public GameObject m_crash1;

	public GameObject m_crash2;

	public bool m_isLeftRight = true;

	public bool m_isShowingGlassCrash;

	int m_glassCrashCounter;

	void Start () {
	
	}

	void Update () {
	
	}

	public void showGlassCrash()
	{
		m_crash1.renderer.enabled = true;
		m_crash2.renderer.enabled = true;
		m_isShowingGlassCrash = true;
		m_glassCrashCounter = 0;

	}

	public void hideGlassCrash()
	{
		m_crash1.renderer.enabled = false;
		m_crash2.renderer.enabled = false;
		m_isShowingGlassCrash = false;
		m_glassCrashCounter = 0;
	}
}
