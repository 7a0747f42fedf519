/*
 * Switches between Cinemachine virtual cameras by priority, and plays a timed intro tour that ends
 * by starting mini-game 2.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using Cinemachine;
using UnityEngine;
using UnityEngine.Serialization;

namespace MiniGames._2
{
    public class CamerasManager : MonoBehaviour
    {
        public List<CinemachineVirtualCamera> cameras = new List<CinemachineVirtualCamera>();

        /// <summary>
        /// Drops every camera to 0 and raises the chosen one to 1 so it outranks the rest; does
        /// nothing once the game has ended, and cam must be a valid index.
        /// </summary>
        public void ChangeCameraPriority(int cam)
        {
            if (MonoSingleton<MiniGameManagerBase>.Instance.GameEnded)
            {
                return;
            }
            
            foreach (var item in cameras)
            {
                item.Priority = 0;
            }
            cameras[cam].Priority = 1;
        }

        /// <summary>
        /// The active singleton must be a Minigame2Manager, or the cast at the end throws.
        /// </summary>
        public IEnumerator Animation()
        {
            yield return new WaitForSeconds(2f);

            // Visits cameras 1 through Count-2 for two seconds each; with 5 cameras it shows 1, 2
            // and 3, then returns to 0, taking 12 seconds in all before StartedGame.
            for (int i = 1; i < cameras.Count - 1; i++)
            {
                ChangeCameraPriority(i);
                yield return new WaitForSeconds(2f);
            }

            yield return new WaitForSeconds(2f);
            ChangeCameraPriority(0);
            yield return new WaitForSeconds(2f);
            
            ((Minigame2Manager)MonoSingleton<MiniGameManagerBase>.Instance).StartedGame();
        }
    }
}
