using UnityEngine;

/// <summary>
/// The player's score in this game scene.
/// </summary>
public class ScoreManager : MonoBehaviour {

	private int m_score;

	public int Score {
		get {
			return m_score;
		}
	}

	public void AddScore(int aScore) {
		m_score += aScore;
	}
}
