/*
 * Moves the player between a fixed set of places in mini-game 3, one step up or down per call.
 * Move refuses while the player is walking, while the manager blocks crossing or the player is
 * crossing, or while CanClick is off. Minigame3Manager switches CanClick and reads currentIndex to
 * pick which NPC line the player works.
 */
using _Scripts.Singleton;
using MiniGames._0;
using UnityEngine;

namespace MiniGames._3
{
    [System.Serializable]
    public class InputManagerMinigame3 : MonoBehaviour
    {
        [SerializeField] public Transform[] placesPlayer;
        
        [SerializeField] public PlayerDestination playerDestination;
            
        public int CurrentIndex => currentIndex;

        public int currentIndex;

        private bool _canClick;

        public bool CanClick { get => _canClick; set => _canClick = value; }
            
        
        public void Move(bool top)
        {
            if (playerDestination.IsWalking)
            {
                return;
            }

            if (!((Minigame3Manager)MonoSingleton<MiniGameManagerBase>.Instance)._canCross)
            {
                return;
            }

            if (((Minigame3Manager)MonoSingleton<MiniGameManagerBase>.Instance).playerCrossing)
            {
                return;
            }

            if (!_canClick)
            {
                return;
            }
            // top steps toward index 0, otherwise toward the last place, and at either end the
            // index stays put; with 4 places at index 3, a down move keeps 3 and sends the same
            // place again.
            var x = top ? -1 : 1;

            if (top)
            {
                if (currentIndex != 0)
                {
                    currentIndex += x;   
                }
            }
            else
            {
                if (currentIndex != placesPlayer.Length - 1)
                {
                    currentIndex += x;
                }}
            playerDestination.SetDestination(placesPlayer[currentIndex].position);
        }
        
    }
}
