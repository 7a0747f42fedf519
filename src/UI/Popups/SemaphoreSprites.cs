using UnityEngine;

namespace UI.Popups
{
    [System.Serializable]
    public class SemaphoreSprites
    {
        public Sprite brightColor;
        public Sprite shadowColor;
    }
}
