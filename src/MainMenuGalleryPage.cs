/*
 * Lists the saved targets from the profile as up to seven thumbnail buttons and lets the player
 * delete selected ones or go to the camera page. StartState restarts LoadCustomTexture, which
 * reads each saved file from the platform folder into mTargetTexture. UpdateState copies that list
 * onto the seven renderers every frame, disabling buttons for empty slots. Deleting removes every
 * switched-on slot from the profile and reloads the list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MainMenuGalleryPage : Page {
    public PageManager m_mgrPage;
    public Profile m_profile;

    public UIButton m_buttonCamera;
    public UIButton m_buttonDel;
    public UIButton m_buttonBack;

    /// <summary>
    /// Shown in slots past the end of mTargetTexture and for files that failed to load.
    /// </summary>
    public Texture2D empty;
    /// <summary>
    /// UpdateState indexes both lists up to 6, so each needs at least seven entries, and slot i of
    /// one matches slot i of the other.
    /// </summary>
    public List<UISwitchButton> m_buttonList = new List<UISwitchButton>();
    public List<Renderer> mTargetRenderer = new List<Renderer>();
    public List<Texture2D> mTargetTexture = new List<Texture2D>();

    protected override void Init() {
        base.Init();
        m_objRoot.transform.localPosition = s_posPageInvisible;

        this.m_buttonBack.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonCamera.OnUIButttonClickedHandler += this.OnButtonClicked;
        this.m_buttonDel.OnUIButttonClickedHandler += this.OnButtonClicked;
    }

    public override void StartState() {
        base.StartState();
        m_objRoot.transform.localPosition = s_posPageVisible;

        Debug.Log("== Gallery Start load Custom Texture ==");
        // The coroutine is started by name so that this by-name stop can end a previous load
        // before restarting; otherwise two loads could add to mTargetTexture at once.
        StopCoroutine("LoadCustomTexture");
        StartCoroutine("LoadCustomTexture");
    }

    public override void UpdateState() {
        base.UpdateState();

        // Because the coroutine adds textures one at a time, slots fill in progressively as files
        // finish loading.
        for (int i = 0; i < 7; i++) {
            if (i < mTargetTexture.Count) {
                m_buttonList[i].enabled = true;
                mTargetRenderer[i].GetComponent<MeshRenderer>().material.mainTexture = mTargetTexture[i];
            } else {
                m_buttonList[i].enabled = false;
                mTargetRenderer[i].GetComponent<MeshRenderer>().material.mainTexture = empty;
            }
        }
    }

    public override void EndState() {
        base.EndState();
        m_objRoot.transform.localPosition = s_posPageInvisible;
    }

    void OnButtonClicked(UIButton aButton) {
        if (aButton == this.m_buttonBack) {
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.MainMenuPage);
        }
        if (aButton == this.m_buttonCamera) {
            m_mgrPage.ChangeState((int)MainMenuSceneController.MainMenuScenePageIndex.CameraPlayPage);
        }
        if (aButton == this.m_buttonDel) {
            // Snapshot taken before any deletion, so files[i] keeps referring to the entry that
            // was in slot i when the selection was made.
            var files = m_profile.SavedTargets;

            for (int i = 0; i < m_buttonList.Count; i++) {
                if (m_buttonList[i].ButtonSwitchState == UISwitchButton.SwitchState.On) {
                    m_profile.deleteTarget(files[i]);
                    // Switched off so the selection does not carry over into the reloaded list.
                    m_buttonList[i].ButtonSwitchState = UISwitchButton.SwitchState.Off;
                }
            }

            Debug.Log("== Gallery reload Custom Texture ==");
            StopCoroutine("LoadCustomTexture");
            StartCoroutine("LoadCustomTexture");
        }
    }

    IEnumerator LoadCustomTexture()
    {       
        string path = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
            path = Application.dataPath;
        } else if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            path = Application.persistentDataPath;
        }

        string[] customTargets = m_profile.SavedTargets;
        // Cleared before loading, so the grid is rebuilt from scratch rather than appended to.
        mTargetTexture.Clear();

        for (int i = 0; i < customTargets.Length; i++)
        {
            string filename = customTargets[i];
            if (!System.IO.File.Exists(path + "/" + filename)) {
                // A missing file drops its entry from the profile and adds no texture.
                m_profile.deleteTarget(filename);
                Debug.Log("File " + path + "/" + filename + " not found!");

                continue;
            }

            WWW www = new WWW("file://" + path + "/" + filename);
            yield return www;

            if (www.error != null) {
                Debug.Log("Make www error: " + www.error);
            }

            // A texture that fails to load shows as the empty texture, and its entry stays in the profile,
            // so slot i still holds SavedTargets[i].
            if (www.texture != null) {
                mTargetTexture.Add(www.texture);
            } else {
                Debug.Log("Damn, File exist but texture is null!!!!");
                mTargetTexture.Add(empty);
            }
        }
   }
}
