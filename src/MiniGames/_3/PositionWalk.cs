using UnityEngine;

namespace MiniGames._3
{
    [System.Serializable]
    public class PositionWalk
    {
        public Transform initialPos, finalPos;
    }
}
