/*
 * Tells BoardManager to follow whichever of the player or IA characters has the turn. It uses
 * references cached in Start, so SetCharactersPositions needs Start to have run first.
 */
using BoardController;
using Cinemachine;
using UnityEngine;

namespace CameraController
{
    public class CameraCinemachine : MonoBehaviour
    {
        private GameObject player;
        private GameObject ia;

        private void Start()
        {
            player = BoardManager.Instance.Player;
            ia = BoardManager.Instance.IA;
        }

        public void SetCharactersPositions()
        {
            BoardManager.Instance.Follow(
                BoardManager.Instance.PlayerTurn == true? player.transform.position : ia.transform.position, 16, true);
        }
    }
}
