/*
 * Credits popup: its back button hides it and reopens SettingsScreen, and it scrolls its content
 * to the top every time it is enabled.
 */
using Zenbedor.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Popups
{
    public class CreditsScreen : Popup
    {
        [SerializeField] private Button backSettings;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private Scrollbar scrollbar;

        public override void Initialize()
        {
            base.Initialize();
            backSettings.onClick.AddListener(BackSettings);
        }

        private void BackSettings()
        {
            Hide();
            ShowEntity<SettingsScreen>();
        }

        private void OnEnable()
        {
            // A value of 1 is the top for both the scrollbar and the vertical normalized position,
            // so the credits always start from the beginning.
            scrollbar.value = 1;
            scrollRect.verticalNormalizedPosition = 1;
        }
    }
}
