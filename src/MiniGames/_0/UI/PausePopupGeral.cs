/*
 * Pause popup whose resume button resumes the game through Manager and hides it, and whose leave
 * button opens the QuitMiniGame popup. comeFromQuitGamePopup keeps the Animation and Animator off
 * when the popup is shown again from the quit popup, and resuming clears the flag.
 */
using Zenbedor.UI;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames._0.UI
{
    public class PausePopupGeral : Popup
    {
        [SerializeField]
        private Button resumeButton, leaveButton;
        [SerializeField]
        private Animator animator;
        [SerializeField]
        private Animation animation;

        private bool comeFromQuitGamePopup;

        void Awake()
        {
            resumeButton.onClick.AddListener(ResumeGame);
            leaveButton.onClick.AddListener(LeaveGame);
        }

        private void OnEnable()
        {
            if (comeFromQuitGamePopup) return;
            animation.enabled = true;
            animator.enabled = true;
        }

        private void ResumeGame()
        {
            Manager.Instance.ResumeGame();
            comeFromQuitGamePopup = false;
            Hide();
        }

        private void LeaveGame()
        {
            // Turned off before the quit popup opens, and OnEnable skips turning them back on
            // while the flag is set.
            animation.enabled = false;
            animator.enabled = false;
            comeFromQuitGamePopup = true;
            this.ShowEntity<QuitMiniGame>(null);
        }
    }
}
