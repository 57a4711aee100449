/*
 * Holds one lazily created instance that tracks the current scene build index and a pending one,
 * with -1 meaning none. ChangeSceneWithLoading loads a loading scene and remembers the real
 * target; ChangeNextScene then loads that target.
 */
using UnityEngine;

public class SceneUtils
{
    int m_currentIndex = -1;
    int m_nextIndex = -1;

    static SceneUtils s_instance = null;

    public static SceneUtils GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new SceneUtils();
        }
        return s_instance;
    }

    #region Methods
    public void ChangeSceneWithLoading(int aIndex, int aLoadingIndex)
    {
        m_nextIndex = aIndex;
        m_currentIndex = aLoadingIndex;
        // Loads the loading scene first; aIndex waits in m_nextIndex.
        Application.LoadLevel(m_currentIndex);
    }

    public void ChangeSceneWithoutLoading(int aIndex)
    {
        m_nextIndex = -1;
        m_currentIndex = aIndex;
        Application.LoadLevel(m_currentIndex);
    }

    /// <summary>
    /// Clear Current Index and Change Scene Into Next Index
    /// </summary>
    public void ChangeNextScene()
    {
        m_currentIndex = m_nextIndex;
        // Clearing the pending index means each stored target is used once.
        m_nextIndex = -1;
        Application.LoadLevel(m_currentIndex);
    }

    #endregion
}
