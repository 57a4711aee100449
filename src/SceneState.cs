/// <summary>
/// Scene indices the game pages pass to ChangeSceneWithoutLoading; Replay loads the game scene
/// again.
/// </summary>
public static class SceneState {

	public const int MENU = (int)SceneController.SceneIndex.MAINMENU_SCENE;
	public const int Replay = (int)SceneController.SceneIndex.GAME_SCENE;
}
