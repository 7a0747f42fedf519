/*
 * Loads the saved character each time this object is enabled by calling
 * CharacterCreation.LoadCharacter, then starts a 0.2-second wait. Instance finds the component in
 * the scene lazily on first use.
 */
using _Scripts.Singleton;
using BoardController;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace CharacterCreationManager
{
    public class CharacterManager : MonoBehaviour
    {
        #region Singleton

        private static CharacterManager instance;

        public static CharacterManager Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<CharacterManager>();
                }

                return instance;
            }
        }

        #endregion

        private const float secondsToWait = 0.2f;

        /// <summary>
        /// Runs on every enable, not only the first, so the character is reloaded each time the
        /// object comes back on.
        /// </summary>
        private void OnEnable()
        {
            CharacterCreation.Instance.LoadCharacter();
            StartCoroutine(WaitForResetCameraPos());
        }

        private IEnumerator WaitForResetCameraPos()
        {
            yield return new WaitForSeconds(secondsToWait);
        }
    }
}
