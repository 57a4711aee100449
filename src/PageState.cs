/// <summary>
/// Game-scene page indices the game pages pass to ChangeState.
/// </summary>
public static class PageState {

	public const int MENU = (int)GameSceneController.GameSceneGamePageIndex.StartPage;
	public const int UNLOCK = (int)GameSceneController.GameSceneGamePageIndex.UnlockPage;
	public const int GAME_OVER = (int)GameSceneController.GameSceneGamePageIndex.GameOverPage;
	public const int CLEAR = (int)GameSceneController.GameSceneGamePageIndex.ClearPage;
	public const int PAUSE = (int)GameSceneController.GameSceneGamePageIndex.PausePage;
}
