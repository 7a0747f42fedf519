/*
 * Shows the player's and the computer's strip counts as plain numbers, refreshed by
 * Minigame2Manager.AddStrip.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames._2
{
    public class UIMinigame2 : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI playerText;
        [SerializeField]
        private TextMeshProUGUI iaText;

        public void SetTexts(int playerScore, int iaScore)
        {
            playerText.text = playerScore.ToString();
            iaText.text = iaScore.ToString();
        }
    }
}
