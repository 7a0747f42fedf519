/*
 * Character-selection screen. Its confirm button is gated by ClickSave, so each time the screen is
 * enabled the timeline fill starts only once. The back button shows a popup for returning to the
 * initial screen. The public WaitFill method shows the character confirmation popup.
 */
using Zenbedor.UI;
using DG.Tweening;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Screens
{
    public class CharacterScreen : Zenbedor.UI.Screen
    {
        [SerializeField] Button confirmButton, backInicialScreenButton;
        /// <summary>
        /// Re-armed in OnEnable and cleared on the first confirm, so repeated clicks do nothing
        /// until the screen is shown again.
        /// </summary>
        bool clickSave;
        public bool ClickSave { get => clickSave; set => clickSave = value; }
        void OnEnable()
        {
            ClickSave = true;
        }
        public override void Initialize()
        {
            base.Initialize();
            confirmButton.onClick.AddListener(OnConfirmButtonClick);
            backInicialScreenButton.onClick.AddListener(OnBackInicialScreenButtonClick);
        }
        void OnConfirmButtonClick()
        {
            if (ClickSave)
            {
                // The fill is set to 1 before WaitFill is called on the timeline.
                TimelineController.Instance.SetFill(1);
                ClickSave = false;
                TimelineController.Instance.WaitFill();
            }
        }
        void OnBackInicialScreenButtonClick()
        {
            ShowEntity<PopupBackToInitialScreen>();
        }        

        public void WaitFill()
        {
            ShowEntity<ConfirmCharacterPopup>();
        }
    }
}
