using UnityEngine;

namespace BoardController
{
    [System.Serializable]
    public class ImagesAndTexts
    {
        public Sprite image;
        public string texts;
    }
}
