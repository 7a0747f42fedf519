/*
 * Persistent UI hub that keeps one live instance across scene loads and collects every Entity
 * found through Resources. It reacts to their show and hide events to run a back-stack of screens
 * and to allow only one popup at a time, with a blocker placed behind it. SceneLoader events drive
 * it: before a load or unload it hides pause controls, popups and the blocker; after an unload it
 * rescans entities, and after either it re-enables the event listener object, with a one-second
 * delay on the initial screen. It also holds pause state, setting time scale to zero after a short
 * delay and back to one on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Misc;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.EventSystems;
using Cinemachine;

namespace Zenbedor.UI
{
    public class Manager : MonoBehaviour
    {

        #region AudioParameters
        public bool isMusicOn = true;
        public bool isSfxOn = true;
        #endregion

        #region Singleton
        private static Manager _instance;

        /// <summary>
        /// Falls back to FindObjectOfType when no instance is registered yet or the registered one
        /// was destroyed.
        /// </summary>
        public static Manager Instance
        {
            get
            {
                if (!_instance)
                    _instance = FindObjectOfType<Manager>();

                return _instance;
            }
        }
        #endregion

        #region Winner??
        private MiniGames.GameState winner;
        public MiniGames.GameState Winner { get => winner; set => winner = value; }
        #endregion

        #region GameSettings
        /// <summary>
        /// False after Awake and set only by SetBool; CheckSplash shows the splash screen while it
        /// is false and FirstScreen afterwards.
        /// </summary>
        private bool alreadyOpenTheGame;
        #endregion

        #region InspectorAttributes
        [SerializeField] private GameObject popupBlocker;
        [SerializeField] private PopUpButton popUpButton;
        public GameObject loadingObj;
        public Slider loadingSlider;
        public Board.Transitions transitions;
        
        [SerializeField] private GameObject eventListner;
        /// <summary>
        /// The delay, in scaled seconds, before PauseGame stops time and before BackToGame clears
        /// Paused.
        /// </summary>
        private const float WaitAnimPopup = .31f;
        private Coroutine waitAnimationBoucePopUpRoutine;
        #endregion

        #region BoolSetGame
        public void SetBool()
        {
            alreadyOpenTheGame = true;
        }
        #endregion

        #region Destroy
        /// <summary>
        /// Clears _instance only when this is the registered object, so a destroyed duplicate
        /// leaves the real one in place.
        /// </summary>
        private void OnDestroy()
        {
            if (_instance == this)
                _instance = null;
            SceneLoader.Instance.OnStartLoad -= OnStartLoad;
            SceneLoader.Instance.OnEndLoad -= OnEndLoad;
            SceneLoader.Instance.OnStartUnload -= OnStartUnload;
            SceneLoader.Instance.OnEndUnload -= OnEndUnload;
        }
        #endregion

        public bool Paused { get => paused; set => paused = value; }


        #region PauseParameters Old
        private bool paused;
        [SerializeField] private GameObject newPause;
        [SerializeField] private GameObject oldsPause;

        #endregion

        #region DataStructure Screens OldWayy
        /// <summary>
        /// Rebuilt by every FindEntitiesInScene call; GetEntity searches it in order.
        /// </summary>
        private List<Entity> entities;
        /// <summary>
        /// The top of the stack is the screen currently showing.
        /// </summary>
        private Stack<Screen> screensStack;
        private Popup currentPopup;
        /// <summary>
        /// Captured in Awake so the blocker can be moved back from a popup's parent before scenes
        /// change.
        /// </summary>
        private Transform popupBlockDefaultParent;
        private string previousScene;
        /// <summary>
        /// Remembered by ShowPause so that ShowPausePause toggles the same control.
        /// </summary>
        private SceneNames scenePause;

        #endregion

        #region SkipSplash
        /// <summary>
        /// A duplicate is destroyed and returns before touching any state. The stack must exist
        /// before FindEntitiesInScene, which reads it.
        /// </summary>
        private void Awake()
        {
            if (_instance != null)
            {
                Destroy(gameObject);
                return;
            }

            _instance = this;
            alreadyOpenTheGame = false;

            DontDestroyOnLoad(gameObject);

            screensStack = new Stack<Screen>();

            popupBlockDefaultParent = popupBlocker.transform.parent;

            FindEntitiesInScene();
        }


        #endregion

        #region CheckIfWeAlreadyOpenTheGame
        /// <summary>
        /// These subscriptions are removed again in OnDestroy.
        /// </summary>
        private void Start()
        {
            SceneLoader.Instance.OnStartLoad += OnStartLoad;
            SceneLoader.Instance.OnEndLoad += OnEndLoad;

            SceneLoader.Instance.OnStartUnload += OnStartUnload;
            SceneLoader.Instance.OnEndUnload += OnEndUnload;
            CheckSplash();
        }

        /// <summary>
        /// Both branches move the camera to the initial screen; only the entity shown differs.
        /// </summary>
        public void CheckSplash()
        {
            if (!alreadyOpenTheGame)
            {
                GetEntity<SplashScreen>().Show();
                InitialScreenCamera.Instance.ToInitialScreen();
            }
            else
            {
                GetEntity<FirstScreen>().Show();
                InitialScreenCamera.Instance.ToInitialScreen();
            }
        }
        #endregion

        public void EnableEvent(bool state)
        {
            eventListner.SetActive(state);
        }

        #region EntityOldWayy

        /// <summary>
        /// Passing BoardScreen makes ShowPause hide popUpButton rather than newPause. The blocker
        /// goes back to its Awake parent so it no longer sits under a popup's parent when that
        /// scene goes away.
        /// </summary>
        private void OnStartLoad(SceneNames sceneName)
        {
            ShowPause(false, SceneNames.BoardScreen);
            popupBlocker.SetActive(false);
            GetEntity<MiniGames._0.UI.QuitMiniGame>().Hide();
            GetEntity<MiniGames._0.UI.PausePopupGeral>().Hide();
            popupBlocker.transform.SetParent(popupBlockDefaultParent);
        }

        /// <summary>
        /// Rescans entities; the splash check runs again only when the active scene is named
        /// "InitialScreen", which is checked by string and not through SceneNames.
        /// </summary>
        public void EndLoadTOFindEntities()
        {
            FindEntitiesInScene();
            if (SceneManager.GetActiveScene().name == "InitialScreen") CheckSplash();
        }

        /// <summary>
        /// No rescan happens here, so GetEntity still uses the list from the last scan.
        /// </summary>
        private void OnEndLoad(SceneNames sceneName)
        {
            popupBlocker.SetActive(false);
            GetEntity<MiniGames._0.UI.QuitMiniGame>().Hide();
            GetEntity<MiniGames._0.UI.PausePopupGeral>().Hide();

            if (sceneName == SceneNames.InitialScreen)
            {
                StartCoroutine(WaitAnimButtons());
            }
            else
            {
                EnableEvent(true);
            }
        }

        /// <summary>
        /// Listener input stays off for one second of scaled time on the initial screen.
        /// </summary>
        private IEnumerator WaitAnimButtons()
        {
            yield return new WaitForSeconds(1f);
            EnableEvent(true);
        }

        /// <summary>
        /// Passing SC_Minigame4 makes ShowPause hide newPause instead of popUpButton.
        /// </summary>
        private void OnStartUnload(SceneNames scene)
        {
            ShowPause(false, SceneNames.SC_Minigame4);
            popupBlocker.SetActive(false);
            GetEntity<MiniGames._0.UI.QuitMiniGame>().Hide();
            GetEntity<MiniGames._0.UI.PausePopupGeral>().Hide();
            popupBlocker.transform.SetParent(popupBlockDefaultParent);
        }
        /// <summary>
        /// Rescans first so the hide calls and the stack see the remaining scene's entities, then
        /// shows popUpButton through the BoardScreen branch.
        /// </summary>
        private void OnEndUnload(SceneNames scene)
        {
            FindEntitiesInScene();
            popupBlocker.SetActive(false);
            GetEntity<MiniGames._0.UI.QuitMiniGame>().Hide();
            GetEntity<MiniGames._0.UI.PausePopupGeral>().Hide();
            ShowPause(true, SceneNames.BoardScreen);
            if (scene == SceneNames.InitialScreen)
            {
                StartCoroutine(WaitAnimButtons());
            }
            else
            {
                EnableEvent(true);
            }
        }

        /// <summary>
        /// FindObjectsOfTypeAll also returns inactive objects, so hidden entities are listed and
        /// initialized too.
        /// </summary>
        private void FindEntitiesInScene()
        {
            // Enumerating a Stack yields the top first, and the constructor pushes items in
            // enumeration order, so Reverse keeps the old top on top.
            entities = new List<Entity>();
            // Screens destroyed with their scene leave the stack; the order of the rest stays.
            screensStack = new Stack<Screen>(screensStack.Where(screen => screen != null).Reverse());

            var actualEntities = Resources.FindObjectsOfTypeAll<Entity>().ToList();

            actualEntities.ForEach(entity =>
            {
                entity.Initialize();
                if (entity is Screen)
                {
                    entity.OnShow += Screen_OnShow;
                    entity.OnHide += Screen_OnHide;

                    if (entity.IsShowing && !screensStack.Contains((Screen)entity))
                    {
                        // Active screens not yet on the stack are pushed in search order, so the
                        // stack top after a scan depends on that order.
                        screensStack.Push((Screen)entity);
                    }
                }
                if (entity is Popup)
                {
                    entity.OnShow += Popup_OnShow;
                    entity.OnHide += Popup_OnHide;
                }
                entities.Add(entity);
            });
        }


        /// <summary>
        /// Example: with stack [A], showing B pushes B and then hides A; Screen_OnHide(A) sees B on
        /// top and does nothing. The push must come before last.Hide, or A would still be on top,
        /// be popped, and be shown again. With ClearStackOnShow, B is the only entry. Showing the
        /// current top again does nothing.
        /// </summary>
        private void Screen_OnShow(Entity showedEntity)
        {
            Screen screen = (Screen)showedEntity;

            Screen last = null;
            if (screensStack.Count > 0)
            {
                last = screensStack.Peek();

                if (screen == last)
                    return;
            }

            if (screen.ClearStackOnShow)
                screensStack.Clear();

            screensStack.Push(screen);

            last?.Hide();
        }

        /// <summary>
        /// Only the top screen hiding pops the stack; the screen below is then shown, and its
        /// Screen_OnShow returns early because it is already on top.
        /// </summary>
        private void Screen_OnHide(Entity hiddedEntity)
        {
            if (screensStack.Peek() != hiddedEntity)
                return;

            screensStack.Pop();

            if (screensStack.Count > 0)
            {
                screensStack.Peek().Show();
            }
        }

        /// <summary>
        /// The old popup is hidden first, and its Popup_OnHide clears currentPopup and the blocker,
        /// so the new popup is assigned afterwards and the blocker is shown for it.
        /// </summary>
        private void Popup_OnShow(Entity showedEntity)
        {
            if (currentPopup == showedEntity)
                return;

            currentPopup?.Hide();

            currentPopup = (Popup)showedEntity;

            ShowPopupBlocker();
        }

        /// <summary>
        /// Clears the current popup whichever popup was hidden.
        /// </summary>
        private void Popup_OnHide(Entity hiddedPopup)
        {
            currentPopup = null;

            HidePopupBlocker();
        }

        /// <summary>
        /// Moving the blocker to the popup's parent as its first sibling makes it draw before, and
        /// so behind, every sibling, the popup included.
        /// </summary>
        private void ShowPopupBlocker()
        {
            popupBlocker.transform.SetParent(currentPopup.transform.parent);
            popupBlocker.transform.SetAsFirstSibling();

            popupBlocker.SetActive(true);
        }

        private void HidePopupBlocker()
        {
            popupBlocker.SetActive(false);
        }

        public void OnSetStringScene(string scene) => previousScene = scene;
        /// <summary>
        /// Hiding the top lets Screen_OnHide pop it and show the screen below; with one screen or
        /// none, nothing happens, so the bottom screen is never removed.
        /// </summary>
        public void GoToPreviousScreen()
        {
            if (screensStack.Count <= 1)
                return;

            screensStack.Peek().Hide();
        }

        /// <summary>
        /// Returns the first entity assignable to T, so asking for a base type gets whichever
        /// subtype was found first. If none matches, it logs an error and returns null.
        /// </summary>
        public T GetEntity<T>() where T : Entity
        {
            try
            {
                Entity foundEntity = entities.Find(entity => entity is T);

                if (foundEntity == null)
                    throw new Exception("Entity not found.");

                return foundEntity as T;
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                Debug.LogError("Type = " + typeof(T));
            }

            return null;
        }

        #endregion


        /// <summary>
        /// Only SC_Minigame4 uses newPause; every other scene value toggles popUpButton.
        /// </summary>
        public void ShowPause(bool state, SceneNames scene)
        {
            scenePause = scene;
            if (scene == SceneNames.SC_Minigame4)
            {
                newPause.SetActive(state);
            }
            else
            {
                popUpButton.ShowButton(state);
            }
        }
        /// <summary>
        /// Uses the scene value from the last ShowPause call.
        /// </summary>
        public void ShowPausePause(bool state)
        {
            if (scenePause == SceneNames.SC_Minigame4)
            {
                newPause.SetActive(state);
            }
            else
            {
                popUpButton.ShowButton(state);
            }
        }
        /// <summary>
        /// Paused is set at once, but time stops only after WaitAnimPopup seconds; ResumeGame
        /// cancels that coroutine if it comes first.
        /// </summary>
        public void PauseGame()
        {
            Paused = true;
            Misc.Audios.AudioEvents.PauseSound?.Invoke();
            waitAnimationBoucePopUpRoutine = StartCoroutine(WaitAnimationBoucePopUp());
        }
        /// <summary>
        /// Time scale returns to 1 at once, while Paused stays true for another WaitAnimPopup
        /// seconds.
        /// </summary>
        public void ResumeGame()
        {
            if (waitAnimationBoucePopUpRoutine != null) StopCoroutine(waitAnimationBoucePopUpRoutine);
            Time.timeScale = 1;
            Misc.Audios.AudioEvents.ConfirmSound?.Invoke();
            StartCoroutine(BackToGame());
        }

        IEnumerator WaitAnimationBoucePopUp()
        {
            yield return new WaitForSeconds(WaitAnimPopup);
            Time.timeScale = 0;
        }

        IEnumerator BackToGame()
        {
            yield return new WaitForSeconds(WaitAnimPopup);
            Paused = false;
        }

    }

}
