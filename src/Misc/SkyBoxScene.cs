using System.Collections.Generic;
using UnityEngine;

namespace Misc
{
    [System.Serializable]
    public class SkyBoxScene
    {
        public List<SceneNames> sceneNames;
        public Material material;
    }
}
