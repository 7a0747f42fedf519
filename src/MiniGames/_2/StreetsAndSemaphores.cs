using UnityEngine;

namespace MiniGames._2
{
    [System.Serializable]
    public class StreetsAndSemaphores
    {
        public StreetCrossSlot street;
        public Renderer red, green;
    }
}
