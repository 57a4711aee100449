using UnityEngine;

/// <summary>
/// The game scene's controller: registers the end-of-game pages and opens the game loading page.
/// </summary>
public class GameSceneController : SceneController {

	public enum GameSceneGamePageIndex {
		LoadingPage = 0,
		StartPage = 1,
		GamingPage = 2,
		PausePage = 3,
		GameOverPage = 4,
		ClearPage = 5,
		UnlockPage = 6,
		WeaponPage = 7,
		ShoppingPage = 8,
		VideoPage = 9,
		CameraPage = 10,
		ScorePage = 11,
		ARGameOverPage = 12
	}

	public GameSceneGameOverPage m_pageGameOver;
	public GameSceneARGameOverPage m_pageARGameOver;
	public GameSceneScorePage m_pageScore;
	public GameManager m_gameManager;

	void Start() {
		// Game over shows the score page in multiplayer, the AR game-over page in marker mode.
		Page pageGameOver = m_pageGameOver;
		if(GameManager.m_isMultiplayer) {
			pageGameOver = m_pageScore;
		}
		else if(m_gameManager.m_isVuforiaMode) {
			pageGameOver = m_pageARGameOver;
		}
		m_mgrPage.AddState((int)GameSceneGamePageIndex.GameOverPage, pageGameOver);
		m_mgrPage.AddState((int)GameSceneGamePageIndex.ScorePage, m_pageScore);
		m_mgrPage.AddState((int)GameSceneGamePageIndex.ARGameOverPage, m_pageARGameOver);

		m_mgrPage.ChangeState((int)GameSceneGamePageIndex.LoadingPage);
	}
}
