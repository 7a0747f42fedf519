/*
 * Shared base for the mini-game managers, registered through MonoSingleton<MiniGameManagerBase> so
 * that other scripts reach whichever subclass is in the scene and cast it when they need its own
 * members. On Start it calls Manager.ShowPause(false, ...), resets the result to Tie, shows the
 * canvas and tutorial, and then calls the subclass's Initialize. StartGame calls ShowPause with
 * true and EndGame calls it with false, and subclasses call these bases as part of their own
 * overrides.
 */
using _Scripts.Singleton;
using Zenbedor.UI;
using Misc;
using PlayerAnimations;
using TMPro;
using UnityEngine;
using MiniGames._2;
using Misc.Audios;

namespace MiniGames
{
    public abstract class MiniGameManagerBase : MonoSingleton<MiniGameManagerBase>
    {
        public GameObject endGame;
        public SceneNames sceneNames;
        
        /// <summary>
        /// Reset to Tie in Start; subclasses overwrite it with the round result before reporting
        /// it.
        /// </summary>
        [HideInInspector] public GameState CurrentGameState = GameState.Tie;

        public GameObject Canvas;
        public GameObject tutorial;

        public bool IsRunning;
        public bool GameEnded = false;

        [SerializeField] public AnimatorManagerBase iaAnimationsManager;
        [SerializeField] public AnimatorManagerBase playerAnimationsManager;

        public bool endApresentation;

        public Camera cameraMain;

        public AudioClip miniGameMusic;

        public abstract void Initialize();
        public virtual void StartGame()
        {
            Manager.Instance.ShowPause(true,sceneNames);
        }

        public virtual void EndTutorial()
        {
            SingletonNotDestroy<AudioInventory>.Instance.PlayAudioMinigame();
        }

        public virtual void EndGame()
        {
            Manager.Instance.ShowPause(false,sceneNames);

        }
        
        /// <summary>
        /// Empty hook; Minigame4Manager overrides it to close the current card when time runs out.
        /// </summary>
        public virtual void EndTimer()
        {
        }
        private void Start()
        {
            Manager.Instance.ShowPause(false,sceneNames);
            CurrentGameState = GameState.Tie;
            Canvas.SetActive(true);
            tutorial.SetActive(true);
            Initialize();
        }
    }
}
