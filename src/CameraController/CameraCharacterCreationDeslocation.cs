/*
 * Switches the character-creation view between two camera objects, body and face, and keeps one of
 * them on while this component is enabled. A lazily found singleton lets other screens call
 * CameraToLocal or ResetCameraPosition. ResetCameraPosition also resets CharacterCreatorScreen's
 * position.
 */
using UI;
using UnityEngine;

namespace CameraController
{
    public class CameraCharacterCreationDeslocation : MonoBehaviour
    {
        #region Singleton

        private static CameraCharacterCreationDeslocation instance;

        /// <summary>
        /// Searches the scene on first use, or after OnDestroy has cleared the cache, and yields
        /// null if no instance exists.
        /// </summary>
        public static CameraCharacterCreationDeslocation Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<CameraCharacterCreationDeslocation>();
                }
                return instance;
            }
        }

        private void OnDestroy()
        {
            instance = null;
        }

        #endregion

        [SerializeField] private GameObject camBody, camFace;


        /// <summary>
        /// Both cameras go off with this object. OnEnable turns the body camera back on.
        /// </summary>
        private void OnDisable()
        {
            camBody.SetActive(false);
            camFace.SetActive(false);
        }

        private void OnEnable()
        {
            camBody.SetActive(true);
            camFace.SetActive(false);
        }

        /// <summary>
        /// Only "ToHair" (face camera) and "ToClothTop" (body camera) are handled; any other string
        /// leaves both cameras as they were.
        /// </summary>
        public void CameraToLocal(string local)
        {
            switch (local)
            {
                case "ToHair":
                    camBody.SetActive(false);
                    camFace.SetActive(true);
                    break;

                case "ToClothTop":
                    camBody.SetActive(true);
                    camFace.SetActive(false);
                    break;
            }
        }

        public void ResetCameraPosition()
        {
            camBody.SetActive(true);
            camFace.SetActive(false);
            CharacterCreatorScreen.Instance.ResetPos();
        }
    }
}
