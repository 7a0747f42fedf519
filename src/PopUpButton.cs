/*
 * Wires a pause and a resume button to the shared Manager. Pausing calls PauseGame and
 * ShowPausePause(false) and shows the PausePopupGeral entity. Resuming calls ResumeGame and
 * ShowPausePause(true).
 */
using Zenbedor.UI;
using MiniGames._0.UI;
using UnityEngine;
using UnityEngine.UI;

public class PopUpButton : MonoBehaviour
{
    [SerializeField] private Button pauseButton, resumeButton;

    private void Awake()
    {
        pauseButton.onClick.AddListener(PauseGame);
        resumeButton.onClick.AddListener(ResumeGame);
    }

    public void PauseGame()
    {
        // While already paused, further pause clicks do nothing, so the popup is not shown twice.
        if (Manager.Instance.Paused) return;
        Manager.Instance.PauseGame();
        Manager.Instance.ShowPausePause(false);
        Manager.Instance.GetEntity<PausePopupGeral>().Show();
    }

    public void ResumeGame()
    {
        Manager.Instance.ResumeGame();
        Manager.Instance.ShowPausePause(true);
    }

    public void ShowButton(bool state)
    {
        gameObject.SetActive(state);
    }
}
