using Zenbedor.UI;
using BoardController;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MiniGames;
using UI.Popups;
using _Scripts.Singleton;

namespace UI.Screens
{
    /// <summary>
    /// Shows the current character's house number against the final house count. The value is read
    /// again from BoardManager on Start and on each SetTurn.
    /// </summary>
    public class GameUI : Zenbedor.UI.Screen
    {
        [SerializeField] TextMeshProUGUI currentHouse;
        [SerializeField] TextMeshProUGUI finalHouse;
        int countFinalHouse;
        int currentHouses;
        void Start()
        {
            CountHousesToEnd();
        }       

        public void SetFinalHouseText(int value)
        {
            countFinalHouse = value;
            finalHouse.text = "/ " + countFinalHouse;
        }
        public void SetTurn()
        {
            CountHousesToEnd();
        }
        
        public void CountHousesToEnd()
        {
            // Uses the slot of whichever side has the turn.
            currentHouses = BoardManager.Instance.PlayerTurn ?
            BoardManager.Instance.SlotIndex_Player :
            BoardManager.Instance.SlotIndex_IA;
            // Clamps to the final house. Until SetFinalHouseText has run, countFinalHouse is 0, so
            // every index shows as "00".
            if(currentHouses >= countFinalHouse)
            {
                currentHouses = countFinalHouse;
            }
            // Formats to at least two digits: slot 7 shows "07", and slot 25 with a final house of
            // 20 shows "20".
            currentHouse.text = currentHouses.ToString("D2");
        }        
    }
}
