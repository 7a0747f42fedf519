/*
 * Settings popup with three actions wired in Initialize: back hides it, credits hides it and shows
 * CreditsScreen, and quit calls Application.Quit, which closes a built player but is ignored in
 * the editor.
 */
using Zenbedor.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    public class SettingsScreen : Popup
    {
        [SerializeField] private Button backFirstScreenButton;
        [SerializeField] private Button quitButton;
        [SerializeField] private Button creditsButton;
        public override void Initialize()
        {
            base.Initialize();
            backFirstScreenButton.onClick.AddListener(OnBackFirstScreenButtonClick);
            quitButton.onClick.AddListener(OnQuitButtonClick);
            creditsButton.onClick.AddListener(CreditsPopUp);
        }
        private void OnBackFirstScreenButtonClick()
        {
            Hide();
        }

        private void CreditsPopUp()
        {
            Hide();
            ShowEntity<CreditsScreen>();
        }
        private void OnQuitButtonClick()
        {
            Application.Quit();
        }
    }
}
