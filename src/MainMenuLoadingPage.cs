/*
 * Shows a loading screen, tries to connect a Bluetooth gun, shows an ad, and then switches to the
 * game scene after two seconds.
 */
using UnityEngine;
using System.Collections;

public class MainMenuLoadingPage : Page {
    public UISwitchImage m_switchImage;
    public SceneController m_controllerScene;

    public MeshRenderer m_background;
    public MeshRenderer m_panel;
	
    protected override void Init() {
        base.Init();
        m_objRoot.transform.localPosition = s_posPageInvisible;
    }

    public override void StartState() {
        base.StartState();

        m_objRoot.transform.localPosition = s_posPageVisible;
        m_switchImage.SetEnable(0);


		// Only when no hardware gun is in use is the first gun reported by the plugin connected;
		// if none is found, nothing is connected and loading continues.
		if (!GameManager.m_isHardwareGun) {
	        // connect bluetooth gun
	        string[] guns = BLEPlugin.getGuns ();
	        if (guns.Length != 0) {
	            BLEPlugin.connectGun (guns [0]);
	        }
		}

        AdBuddizBinding.ShowAd();
        // Started by name; after the two-second wait, the scene change happens whether or not the
        // gun connected.
        StartCoroutine("startGame");
    }

    public override void UpdateState() {
        base.UpdateState();
    }

    public override void EndState() {
        base.EndState();
        m_objRoot.transform.localPosition = s_posPageInvisible;
    }

    IEnumerator startGame()
    {
        yield return new WaitForSeconds(2.0f);
        SceneUtils.GetInstance().ChangeSceneWithoutLoading((int)SceneController.SceneIndex.GAME_SCENE);
    }

}
