/*
 * Shows creator progress as eight dots above a fill bar. SetDotProgress marks the current dot
 * complete and plays only its animator, while SetFill moves the bar's target up or down by 0.125,
 * an eighth of the bar. Update then moves the Image fillAmount toward that target by a fixed
 * amount per frame, 0.003 forward and 0.005 backward, so the speed follows the frame rate.
 * OnEnable resets everything to the first dot.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using UI.Screens;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class TimelineController : MonoBehaviour
    {
        private static TimelineController instance;
        [SerializeField] private GameObject progressBar;
        [SerializeField] private List<GameObject> dotProgress;
        [SerializeField] private Sprite dotNull;
        [SerializeField] private Sprite dotComplete;
        private Animator animatorDot;
        private int directionValue;
        private int currentIndex;
        /// <summary>
        /// At most one of these flags is true: SetFill sets one and clears the other, and Update
        /// clears it on reaching fillLimit.
        /// </summary>
        private bool canFill;
        private bool retrocedFill;
        private bool isFromFirstAndLastButton;
        /// <summary>
        /// fillStart is the value being animated and fillLimit is the target, moved in steps of
        /// 0.125.
        /// </summary>
        private float fillStart;
        private float fillLimit;
        private const float waitFillComplete = 1.15f;
        private const float waitRetrocedeFill = 0.1f;
        public static TimelineController Instance
        {
            get
            {
                if (!instance)
                {
                    instance = FindObjectOfType<TimelineController>();
                }
                return instance;
            }
        }
        private void OnEnable()
        {
            ResetProgress();
            fillLimit = 0;
            // Assumes at least eight dots; fewer throws ArgumentOutOfRangeException.
            for (int i = 0; i < 8; i++)
            {
                animatorDot = dotProgress[i].GetComponent<Animator>();
                animatorDot.SetBool("Play", false);
            }
            // Dot 0 starts complete and animating, matching panel 0.
            dotProgress[0].GetComponent<Image>().sprite = dotComplete;
            animatorDot = dotProgress[0].GetComponent<Animator>();
            animatorDot.SetBool("Play", true);
        }

        private void ResetProgress()
        {
            foreach (var item in dotProgress)
            {
                item.GetComponent<Image>().sprite = dotNull;
            }
            progressBar.GetComponent<Image>().fillAmount = 0;
        }


        public void SetDotProgress(int dot, int dir)
        {
            currentIndex = dot;
            SetFill(dir);
            if (dir == -1)
            {
                // Going back, dot currentIndex - dir is the one just left. Moving from panel 3 to
                // 2 gives 2 - (-1) = 3, and that dot is emptied.
                dotProgress[currentIndex - dir].GetComponent<Image>().sprite = dotNull;
            }

            dotProgress[currentIndex].GetComponent<Image>().sprite = dotComplete;
            // All animators are stopped first, so only the current dot plays.
            for (int i = 0; i < 8; i++)
            {
                animatorDot = dotProgress[i].GetComponent<Animator>();
                animatorDot.SetBool("Play", false);
            }
            animatorDot = dotProgress[currentIndex].GetComponent<Animator>();
            animatorDot.SetBool("Play", true);

        }
        /// <summary>
        /// The animation starts from the previous target, not from the displayed value. Going
        /// forward from a limit of 0.25 sets fillStart to 0.25 and fillLimit to 0.375. Values other
        /// than 1 and -1 change nothing.
        /// </summary>
        public void SetFill(int direction)
        {
            directionValue = direction;
            switch (directionValue)
            {
                case -1:
                    fillStart = fillLimit;
                    fillLimit -= 0.125f;
                    retrocedFill = true;
                    canFill = false;
                    break;
                case 1:
                    fillStart = fillLimit;
                    fillLimit += 0.125f;
                    canFill = true;
                    retrocedFill = false;
                    break;
            }
        }

        private void Update()
        {
            if (canFill)

            {
                // fillAmount is written before each step, so the bar stops at the last value below
                // the limit. Covering 0.125 at 0.003 per frame takes about 42 frames.
                if (fillStart < fillLimit)
                {
                    progressBar.GetComponent<Image>().fillAmount = fillStart / 1f;
                    fillStart += 0.003f;
                }
                else
                {
                    canFill = false;
                }

            }
            if (retrocedFill)
            {
                // Backward steps of 0.005 cover 0.125 in 25 frames.
                if (fillStart > fillLimit)
                {
                    progressBar.GetComponent<Image>().fillAmount = fillStart / 1f;
                    fillStart -= 0.005f;
                }
                else
                {
                    retrocedFill = false;
                }
            }
        }
        /// <summary>
        /// After a one-second delay, calls WaitFill on the CharacterScreen obtained from Manager.
        /// </summary>
        public void WaitFill()
        {
            StartCoroutine(WaitToFinalFill());
        }
        private IEnumerator WaitToFinalFill()
        {
            yield return new WaitForSeconds(1f);
            Manager.Instance.GetEntity<CharacterScreen>().WaitFill();
        }
    }
}
