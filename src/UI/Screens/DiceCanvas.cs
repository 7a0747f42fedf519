/*
 * Screen that labels whose turn it is to roll the dice. It shows "Você" on the player's turn and
 * "Oponente" otherwise. Other code reaches it through a lazily found static instance.
 */
using Zenbedor.UI;
using BoardController;
using DG.Tweening;
using MiniGames;
using TMPro;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Screens
{
    public class DiceCanvas : Zenbedor.UI.Screen
    {
        #region Singleton
        static DiceCanvas instance = null;
        public static DiceCanvas Instance
        {
            get
            {
                // The first access searches the scene and caches the result. If no DiceCanvas is
                // found, it returns null and searches again on the next access.
                if (!instance)
                {
                    instance = FindObjectOfType<DiceCanvas>();
                }
                return instance;
            }
        }
        #endregion
        [SerializeField] TextMeshProUGUI playerText;
        #region Methods
        public void SetTurnDiceText(bool playerTurn)
        {
            if (playerTurn)
            {
                playerText.text = "Você";
            }
            else
            {
                playerText.text = "Oponente";
            }
        }
        #endregion
    }
}
