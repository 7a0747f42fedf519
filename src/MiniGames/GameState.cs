namespace MiniGames
{
    public enum GameState
    {
        PlayerWinTheGame,
        IaWinTheGame,
        Tie
    }
}
