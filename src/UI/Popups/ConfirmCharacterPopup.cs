/*
 * Confirms the finished character. The confirm button saves it through CharacterCreation, clears
 * the accessories check on CharacterCreatorScreen, sets ClickSave on CharacterScreen and hides the
 * popup. It then loads the BoardScreen scene when FirstScreen reports CameToFirstscreen, or
 * otherwise returns to FirstScreen with menu music. The back button moves the timeline fill back
 * one step, also sets ClickSave and hides the popup.
 */
using Zenbedor.UI;
using Misc.Audios;
using Misc;
using UI.Screens;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _Scripts.Singleton;

namespace UI.Popups
{
    public class ConfirmCharacterPopup : Popup
    {
        private static ConfirmCharacterPopup instance;
        [SerializeField] Button confirmNameButton;
        [SerializeField] Button backCharacterButton;
        public static ConfirmCharacterPopup Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<ConfirmCharacterPopup>();
                }
                return instance;
            }
        }

        /// <summary>
        /// adicionar metodos aos botões na popup de confirmação de personagem
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            confirmNameButton.onClick.AddListener(ChooseScene);
            backCharacterButton.onClick.AddListener(OnBackCharacterButtonClick);
        }
        private void ChooseScene()
        {  
           ConfirmCharacter();
        }
        /// <summary>
        /// Metodo auxiliar para ChooseScene tanto quanto apos a confirmação do personagem  usar
        /// SceneLoad ou voltar para tela inicial do game
        /// </summary>

        private void ConfirmCharacter()
        {
            CharacterCreationManager.CharacterCreation.Instance.SaveCharacter();
            CharacterCreatorScreen.Instance.ResetPos();
            Manager.Instance.GetEntity<CharacterScreen>().ClickSave = true;
            Hide();
            if (Manager.Instance.GetEntity<FirstScreen>().CameToFirstscreen)
            {
                Manager.Instance.SetBool();
                // Single mode replaces the loaded scenes. The return after it keeps the menu music
                // and FirstScreen from being shown.
                SceneLoader.Instance.LoadAsync(SceneNames.BoardScreen, LoadSceneMode.Single);
                IARandomValues.Instance.GenerateRandomValues();
                return;
            }
            AudioEvents.MenuMusic?.Invoke();
            ShowEntity<FirstScreen>();
        }
        private void OnBackCharacterButtonClick()
        {
            // SetFill(-1) lowers the timeline target by 0.125, one of its eight steps.
            TimelineController.Instance.SetFill(-1);
            Manager.Instance.GetEntity<CharacterScreen>().ClickSave = true;
            Hide();
        }
    }
}
