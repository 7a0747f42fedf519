using Misc;
using UnityEngine.SceneManagement;

namespace Host
{
    /// <summary>
    /// The scene builders, one file a scene (named by Misc.SceneNames): each makes the objects,
    /// components, prefabs, tags and serialized values that the scripts of that scene look up.
    /// </summary>
    public static partial class Scenes
    {
        public static void Register()
        {
            SceneManager.Register(nameof(SceneNames.InitialScreen), InitialScreen);
            SceneManager.Register(nameof(SceneNames.BoardScreen), () => BoardScreen());
            SceneManager.Register(nameof(SceneNames.MiniGame0), () => MiniGame0());
            SceneManager.Register(nameof(SceneNames.MiniGame1), () => MiniGame1());
            SceneManager.Register(nameof(SceneNames.SC_Minigame2Memory), () => SC_Minigame2Memory());
            SceneManager.Register(nameof(SceneNames.SC_Minigame3Gentileza), () => SC_Minigame3Gentileza());
            SceneManager.Register(nameof(SceneNames.SC_Minigame4), () => SC_Minigame4());
            SceneManager.Register(nameof(SceneNames.WinnerScreen), () => WinnerScreen());
        }

        static partial void BoardScreen();
        static partial void MiniGame0();
        static partial void MiniGame1();
        static partial void SC_Minigame2Memory();
        static partial void SC_Minigame3Gentileza();
        static partial void SC_Minigame4();
        static partial void WinnerScreen();
    }
}
