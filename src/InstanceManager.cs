/*
 * A static reference to the last InstanceManager to wake lets other code reach the scene's
 * managers without holding its own references.
 */
using UnityEngine;

/// <summary>
/// The game scene's managers, reached through GetInstance().
/// </summary>
public class InstanceManager : MonoBehaviour {

	private static InstanceManager s_instance;

	public ScoreManager m_scoreBox;
	public ScoreManager m_mgrScore;
	public AudioManager m_mgrAudio;
	public LevelManager m_mgrLevel;
	public GunManager m_mgrGun;
	public NetworkManager m_mgrNetwork;

	void Awake() {
		s_instance = this;
	}

	/// <summary>
	/// This is null until some InstanceManager's Awake has run.
	/// </summary>
	public static InstanceManager GetInstance() {
		return s_instance;
	}
}
