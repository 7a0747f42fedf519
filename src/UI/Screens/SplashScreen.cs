/*
 * Intro splash. It waits for the intro video, then either asks for the terms or offers the button
 * that continues. Pressing the button fades out the video, starts the camera animator and shows
 * FirstScreen 6.5 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using Zenbedor.UI;
using DG.Tweening;
using UI.Popups;
using UnityEngine;
using UnityEngine.UI;

namespace UI.Screens
{
    public class SplashScreen : Zenbedor.UI.Screen
    {
        [SerializeField] Button showCam;
        [SerializeField] Animator _animator;
        [SerializeField] RawImage video;
        [SerializeField] Image videoBG;

        public override void Initialize()
        {
            base.Initialize();
            showCam.onClick.AddListener(ShowCams);
        }
        void OnEnable() 
        {
            StartCoroutine(WaitEndVideo());
        }
        void OnDisable() 
        {
            // Stops the pending waits, so a hidden splash never shows the popup, the button or
            // FirstScreen later.
            StopAllCoroutines();
        }

        IEnumerator WaitEndVideo()
        {
            // After 8 seconds, the terms popup appears if no saved terms load; otherwise the
            // continue button appears.
            yield return new WaitForSeconds(8);
            if (TermsSaveSystem.LoadTerms() == null)
            {
                ShowEntity<TermsPopUp>();
            }
            else{
                ShowButton();
            }            
        }
        public void ShowButton()
        {
            showCam.gameObject.SetActive(true);
        }

        public void ShowCams()
        {
            // Cancels WaitEndVideo, so the terms popup or the button cannot appear after the
            // player has moved on.
            StopAllCoroutines();
            showCam.gameObject.SetActive(false);
            // Both fades last one second, and the animator starts right away.
            video.DOFade(0, 1);
            videoBG.DOFade(0, 1);
            StartCoroutine(SetAnimCamDisable());
            _animator.enabled = true;
        }

        IEnumerator SetAnimCamDisable()
        {            
            yield return new WaitForSeconds(6.5f);
            GetEntity<FirstScreen>().Show();            
        }
    }
}
