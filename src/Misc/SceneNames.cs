namespace Misc
{
    /// <summary>
    /// Each name is a scene's name: SceneLoader loads it by ToString().
    /// </summary>
    public enum SceneNames
    {
        InitialScreen,
        BoardScreen,
        MiniGame0,
        MiniGame1,
        SC_Minigame2Memory,
        SC_Minigame3Gentileza,
        SC_Minigame4,
        WinnerScreen
    }
}
