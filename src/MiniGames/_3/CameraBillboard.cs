/*
 * Turns this object to face the same way as the mini-game's main camera every frame, skipping
 * frames while paused or with no camera.
 */
using Zenbedor.UI;
using _Scripts.Singleton;
using UnityEngine;

namespace MiniGames._3
{
    public class CameraBillboard : MonoBehaviour
    {
        private Camera _camera;

        private void Start()
        {
            _camera = MonoSingleton<MiniGameManagerBase>.Instance.cameraMain;
        }

        private void Update()
        {
            if (Manager.Instance.Paused)
            {
                return;
            }

            if (_camera == null)
            {
                return;
            }

            // Copies the camera's forward rather than looking at its position, so the object stays
            // parallel to the view.
            transform.forward = _camera.transform.forward;
        }
    }
}
