/*
 * Singleton for the semaphore slot. ShowSemaphore, called from BoardManager's slot feedback, opens
 * the semaphore popup. Choosing a card stores the CardType in Choosed before the popup is hidden
 * and the cards screen is shown.
 */
using Zenbedor.UI;
using UI.Popups;
using UI.Screens;
using Cinemachine;
using CameraController;
using DG.Tweening;
using MiniGames;
using UI;
using UnityEngine;
using _Scripts.Singleton;

namespace BoardController
{
    public class SemaphoreController : MonoSingleton<SemaphoreController>
    {
        private CardType choosed;
        public CardType Choosed { get { return choosed; } set { choosed = value; } }

        public void ShowSemaphore()
        {
            Manager.Instance.GetEntity<SemaphorePopup>().Show();
        }
        public void SetCard(CardType choosed)
        {
            Choosed = choosed;
            SetCard();
        }

        public void SetCard()
        {
            Manager.Instance.GetEntity<SemaphorePopup>().Hide();
            Manager.Instance.GetEntity<CardsScreen>().Show();
        }
    }
}
