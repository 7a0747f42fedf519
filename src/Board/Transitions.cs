/*
 * Plays a screen transition through Animator triggers: ShowTransition fires StartTransition, and
 * HideTransition fires EndTransition and starts a coroutine that waits WaitAniamtionEnd seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Board
{
    public class Transitions : MonoBehaviour
    {
        [SerializeField] private GameObject transition;
        [SerializeField] private Animator animator;
   

        /// <summary>
        /// Seconds the end animation is expected to take; the coroutine waits exactly this long.
        /// </summary>
        private const float WaitAniamtionEnd = 0.31f; // wait transision end time

        void Start()
        {
        }

        public void ShowTransition()
        {
            animator.SetTrigger("StartTransition");
        }
        public void HideTransition()
        {
            ResumeAnimation();
        }

        public void ResumeAnimation()
        {
            animator.SetTrigger("EndTransition");
            StartCoroutine(SetTransitionDisable());
        }

        private IEnumerator SetTransitionDisable()
        {
            yield return new WaitForSeconds(WaitAniamtionEnd);
        }
        
    }
}
