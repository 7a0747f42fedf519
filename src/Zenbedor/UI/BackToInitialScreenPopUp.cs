/*
 * Popup with two buttons wired in Awake: one loads the initial screen asynchronously in Single
 * mode, which replaces the loaded scenes, and the other only hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Misc;
namespace Zenbedor.UI
{

    public class BackToInitialScreenPopUp : Popup
    {
        [SerializeField] private Button backInitialScreen;
        [SerializeField] private Button backFinal;

        private void Awake()
        {
            backInitialScreen.onClick.AddListener(BackToInitial);
            backFinal.onClick.AddListener(BackToFinal);
        }

        public void BackToInitial() => SceneLoader.Instance.LoadAsync(SceneNames.InitialScreen, LoadSceneMode.Single);
        public void BackToFinal() => Hide();

    }
}
