/// <summary>
/// The values are build indices and must stay in step with Scenes.builders.
/// </summary>
public enum GameScene
{
    MainMenu,
    GameOver,
    RestScreen,
    WinScreen,
    GamePlayLevel
}
