/*
 * Represents one selectable street slot: the walk points for player and computer, the number
 * sprites, and whether it is the correct choice. Its colours come from Minigame2Manager. While
 * canSetTransparency is set, Update fades every number's alpha toward zero; once the alpha drops
 * below 0.005 the fade stops and the numbers return to white a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace MiniGames._2
{
    public class StreetCrossSlot:MonoBehaviour
    {
        [SerializeField] private int _streetIndex;
        [SerializeField]
        private GameObject streetVisible;
        public Transform StreetLocalInitial;
        public Transform StreetLocalEnd;
        public Transform StreetIaLocal;
        public Transform StreetIaEnd;
        
        public SpriteRenderer[] allNumbers;

        public bool canSetTransparency;

        public bool IsValid { get; set; }

        public int StreetIndex
        {
            get => _streetIndex;
            set => _streetIndex = value;
        }
        public void SetVisible(bool visible)
        {
            // The streetVisible object is active when visible is false and inactive when visible
            // is true.
            streetVisible.SetActive(!visible);
        }

        public void HighLightNumber(bool right)
        {
            for (int i = 0; i < allNumbers.Length; i++)
            {
                allNumbers[i].gameObject.SetActive(right);
            }
        }

        public IEnumerator HighLightNumberWrong()
        {
            // Five red and white flashes of 0.1 s each, about one second in all.
            for (int i = 0; i < 5; i++)
            {
                
                SetColorRed();
                yield return new WaitForSeconds(.1f);
                SetColorWhite();
                yield return new WaitForSeconds(.1f);
               
               
            }
           
            
        }
        void SetColorRed()
        {
            // Only the first number renderer changes colour here, while SetColorWhite resets all
            // of them.
            allNumbers[0].color = ((Minigame2Manager)Minigame2Manager.Instance).redColor;
        }

        public void SetColorGreen()
        {
            allNumbers[0].color =  ((Minigame2Manager)Minigame2Manager.Instance).greenColor;
        }
        public void SetColorWhite()
        {
            foreach (var VARIABLE in allNumbers)
            {
                VARIABLE.color =  ((Minigame2Manager)Minigame2Manager.Instance).whiteColor;
            }
        }

        void Update()
        {
            if (canSetTransparency)
                SetTransparency();
        }
        public void SetTransparency()
        {
            float fadeTime = 2.5f;
            float alpha = allNumbers[0].color.a;
            // The alpha is read from the first renderer and applied to all. With t = 2.5 ×
            // deltaTime at 60 fps, about 0.042 per frame, alpha drops from 1 to about 0.958 after
            // one frame and falls under 0.005 after roughly 125 frames, about two seconds.
            alpha = Mathf.Lerp(alpha, 0, fadeTime * Time.deltaTime);
            foreach (var VARIABLE in allNumbers)
            {
                Color color = VARIABLE.color;
                VARIABLE.color = new Vector4(color.r, color.g, color.b, alpha);
            }

            if (alpha < 0.005f)
            {
                canSetTransparency = false;
                StartCoroutine(BackNumber());
            }
        }

        IEnumerator BackNumber()
        {
            yield return new WaitForSeconds(1);
            // SetColorWhite sets whiteColor including its alpha, which restores the numbers faded
            // above.
            SetColorWhite();
        }
    }
}
