/*
 * Asks whether to leave the character creator. Confirming discards the unsaved character through
 * CharacterCreation, plays the menu music, shows FirstScreen and hides the popup. Continuing only
 * hides the popup, so creation goes on where it was.
 */
using Zenbedor.UI;
using Misc.Audios;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;


namespace UI.Popups
{
    public class PopupBackToInitialScreen : Popup
    {
        private static PopupBackToInitialScreen instance;

        /// <summary>
        /// Found lazily with FindObjectOfType. The bool check also reruns the search if the cached
        /// object was destroyed.
        /// </summary>
        public static PopupBackToInitialScreen Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<PopupBackToInitialScreen>();
                }
                return instance;
            }
        }

        [SerializeField] private Button confirmBackButton;

        [SerializeField] private Button confirmContinueButon;

        /// <summary>
        /// adicionando metodos aos botões de backScreen e backFirstScreen do character creator screen
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            confirmBackButton.onClick.AddListener(ChooseScene);
            confirmContinueButon.onClick.AddListener(OnBackToCharacterButtonClick);
        }
        private void ChooseScene()
        {
            CharacterCreationManager.CharacterCreation.Instance.OnDiscardChanges();
            CharacterCreatorScreen.Instance.RebindAnimButton();
            AudioEvents.MenuMusic?.Invoke();    
            ShowEntity<FirstScreen>();
            Hide();
        }
        private void OnBackToCharacterButtonClick()
        {
            Hide();
        }
    }

}
