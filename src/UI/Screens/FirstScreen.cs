/*
 * Main menu. Its buttons start the board game, open character creation, open settings, or quit.
 * Start resets the time scale and the pause state for the initial screen. OnEnable moves the
 * camera back to the menu and lowers the vehicle audio. The play button loads the board scene only
 * when a character already exists; otherwise it sends the player to the character screen with a
 * warning. CameToFirstscreen records which of those routes reached the character screen.
 */
using System.Collections.Generic;
using Zenbedor.UI;
using DG.Tweening;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Misc;
using Misc.Audios;

namespace UI.Screens
{
    public class FirstScreen : Zenbedor.UI.Screen
    {
        [SerializeField] Button openGameButton, openCharacterButton, openSettingsButton, quitButton;
        [SerializeField] List<CarAndBusCollision> carAndBusCollisions;        
        public bool CameToFirstscreen { get; private set; }
        string scene;
        public string Scene { get => scene; set => scene = value; }
        public override void Initialize()
        {
            base.Initialize();            
            AssingButtons();                        
        }
        void Start()
        {
            // Restores normal time, in case an earlier scene left the game paused or slowed.
            Time.timeScale = 1;
            Manager.Instance.ShowPause(false, SceneNames.InitialScreen);
        }
        void OnEnable() 
        {
            // The camera singleton may not exist yet. In that case no camera move or audio change
            // is made.
            if(!InitialScreenCamera.Instance)
            {
                return;
            }
            InitialScreenCamera.Instance.ToInitialScreen();    
            foreach(var items in carAndBusCollisions)
            {
                // Vehicle audio is set to 0.1 on the menu and to 0 whenever the character screen
                // opens.
                items.Audio(0.1f);
            }     
        }
        void AssingButtons()
        {            
            openGameButton.onClick.AddListener(OnOpenGameButtonClick);
            openCharacterButton.onClick.AddListener(OnOpenCharacterButtonClick);
            openSettingsButton.onClick.AddListener(OnOpenSettingsButtonClick);
            quitButton.onClick.AddListener(QuitGame);
        }
        void QuitGame()
        {
            Application.Quit();
        }
        void OnOpenGameButtonClick()
        {
            if (CharacterCreationManager.CharacterCreation.Instance.HaveCharacter)
            {
                // Events are disabled before the async load starts. The random values for the
                // opponent are generated for the new game.
                Manager.Instance.EnableEvent(false);
                SceneLoader.Instance.LoadAsync(SceneNames.BoardScreen, LoadSceneMode.Single);
                Manager.Instance.SetBool();
                IARandomValues.Instance.GenerateRandomValues();
                CameToFirstscreen = false;
            }
            else
            {
                InitialScreenCamera.Instance.ToCharacterScreen();
                AudioEvents.CharacterMusic?.Invoke();
                // True only when the player reached the character screen by trying to play without
                // a character.
                CameToFirstscreen = true;
                ShowEntity<CharacterScreen>();
                ShowEntity<WarningCharacter>();
                foreach(var items in carAndBusCollisions)
                {
                    items.Audio(0);
                }
            }
        }
        void OnOpenCharacterButtonClick()
        {
            foreach(var items in carAndBusCollisions)
            {
                items.Audio(0);
            }
            InitialScreenCamera.Instance.ToCharacterScreen();
            AudioEvents.CharacterMusic?.Invoke();
            CameToFirstscreen = false;
            ShowEntity<CharacterScreen>();
            CharacterCreatorScreen.Instance.StartCreation();
        }
        void OnOpenSettingsButtonClick()
        {
            ShowEntity<SettingsScreen>();
        }
    }
}
