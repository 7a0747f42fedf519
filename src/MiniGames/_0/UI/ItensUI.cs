/*
 * Keeps minigame 0's item tallies for the player and the opponent, and spawns floating feedback
 * for player pickups. ShowText counts a player pickup without refreshing the labels, so
 * UpdateCountItens_Player must be called afterwards to show it. UpdateCountItens_IA counts an item
 * and refreshes the opponent labels in one call.
 */
using UnityEngine;
using Zenbedor.UI;
using MiniGames._0;
using _Scripts.Singleton;
using TMPro;

namespace MiniGames._0.UI
{
    public class ItensUI : Zenbedor.UI.Screen
    {
        /// <summary>
        /// The counters start at zero and only go up; nothing here resets them.
        /// </summary>
        private int correctScore_Player;
        private int incorrectScore_Player;
        private int correctScore_IA;
        private int incorrectScore_IA;

        [SerializeField]
        private GameObject txtCorrect, txtIncorrect;

        [SerializeField]
        private TextMeshProUGUI txtCountCorrectItens_Player, txtCountIncorrectItens_Player, txtCountCorrectItens_IA, txtCountIncorrectItens_IA;

        /// <summary>
        /// Spawns the correct or incorrect prefab at the given world position with no rotation,
        /// then counts it for the player.
        /// </summary>
        public void ShowText(Vector3 local, bool correct)
        {
            if (correct)
            {
                Instantiate(txtCorrect, local, Quaternion.identity);
                correctScore_Player++;
            }
            else
            {
                Instantiate(txtIncorrect, local, Quaternion.identity);
                incorrectScore_Player++;
            }
        }

        public void UpdateCountItens_Player()
        {
            txtCountCorrectItens_Player.text = correctScore_Player.ToString();
            txtCountIncorrectItens_Player.text = incorrectScore_Player.ToString();
        }

        public void UpdateCountItens_IA(bool correct)
        {
            if (correct)
            {
                correctScore_IA++;
            }
            else
            {
                incorrectScore_IA++;
            }

            txtCountCorrectItens_IA.text = correctScore_IA.ToString();
            txtCountIncorrectItens_IA.text = incorrectScore_IA.ToString();
        }
    }
}
