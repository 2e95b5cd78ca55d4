//The ways the game can be played; App.SetGameMode sets each one's parameters
public enum GameMode
{
    tutorial,
    timed,
    dailyChallenge,
    endless
}
