/*
 * Swaps the skybox when SceneLoader finishes loading or unloading a scene. It picks the first
 * SkyBoxScene entry whose list holds the scene name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Misc
{
    public class SkyBox : MonoBehaviour
    {
        [SerializeField] private List<SkyBoxScene> lista;

        void Start()
        {
            SceneLoader.Instance.OnEndLoad += SwichSkyBox;
            SceneLoader.Instance.OnEndUnload += SwichSkyBoxBoard;
        }
        
         private void OnDisable() 
       {
       }
         
         public void SwichSkyBox(SceneNames sceneName)
         {
             // First throws if no entry lists the scene.
             RenderSettings.skybox = lista.First(c => c.sceneNames.Exists(x => x == sceneName)).material;
         }

         public void SwichSkyBoxBoard(SceneNames sceneName)
         {
             // Ignores its argument, so the BoardScreen entry's material is used after any unload.
             RenderSettings.skybox = lista.First(c => c.sceneNames.Exists(x => x == SceneNames.BoardScreen)).material;
         }
    }
}
