using UnityEngine;

namespace UI.Screens
{
    [System.Serializable]
    public class Question
    {
        public Sprite image;
        public string texts;
        public bool isTrue;
    }
}
