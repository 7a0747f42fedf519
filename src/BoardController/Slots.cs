/*
 * Works out how many slots a character moves after a minigame. HousesToWalkValue turns the winner
 * and the turn into direction +1 or -1. Walk then picks at random among offsets of 1 to 3 that
 * land on an empty or untagged slot inside the board.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BoardController
{
    public class Slots : MonoBehaviour
    {
        [SerializeField] List<int> housesToJump = new List<int>();

        [SerializeField] private List<int> housesToJumpFront = new List<int>();
        [SerializeField] private List<int> housesToJumpBack = new List<int>();
        List<GameObject> board;


        /// <summary>
        /// Any serialized values are discarded on Awake.
        /// </summary>
        void Awake() => housesToJump.Clear();

        public void OnReciveList(List<GameObject> level)
        {
            board = level;
        }

        /// <summary>
        /// Returns a step count, not an index. From index 5 going forward, with slots 6 and 8 empty
        /// and 7 special, it returns 1 or 3. It returns 1 at once at the last slot going forward or
        /// at index 1 going back, and also when no offset qualifies.
        /// </summary>
        public int Walk(int boardindex, int direction)
        {
            List<int> housesToWalkList = new List<int>();
            if(direction == 1)
            {
                if(boardindex == board.Count - 1)
                {
                    return 1;
                }
            }
            else
            {
                if(boardindex == 1)
                {
                    return 1;
                }
            }
            for (int i = 1; i < 4; i++)
            {
                if(boardindex + i * direction <= board.Count - 1 && boardindex + i * direction >= 0)
                {
                    if (board[boardindex + i * direction].gameObject.CompareTag("EmptySlot") || board[boardindex + i * direction].gameObject.CompareTag("Untagged"))
                    {
                        housesToWalkList.Add(i);
                    }
                }
            }
            int houseValue = 0;
            if (housesToWalkList.Count < 1)
            {
                houseValue = 1;
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so every listed offset can be
                // chosen.
                houseValue = housesToWalkList[Random.Range(0, housesToWalkList.Count)];
            }
            return houseValue;
        }
        
        /// <summary>
        /// The direction is +1 when the turn's character wins by the flag (player turn with
        /// playerWins, or AI turn without it), and -1 otherwise.
        /// </summary>
        public int HousesToWalkValue(bool playerWins, bool playerTurn, int boardSlot)
        {
            int walkValue = 0;
            if (playerTurn)
            {
                if (playerWins)
                {
                    walkValue = Walk(boardSlot, 1);
                }
                else
                {
                    walkValue = Walk(boardSlot, -1);
                }
            }
            else
            {
                if (playerWins)
                {
                    walkValue = Walk(boardSlot, -1);
                }
                else
                {
                    walkValue = Walk(boardSlot, 1);
                }
            }
            return walkValue;
        }
    }
}
