/*
 * Countdown shown as a rotating pointer and a filling image, started by StartMiniGame and driven
 * by Update while startCount is true. Start derives the per-second pointer angle and fill step
 * from the duration. At three quarters of the duration it switches to an alert look with faster,
 * louder audio. When the count ends it swaps in the final clip, sets the animator's EndTime flag
 * and, after WaitEndTimerAnimation seconds, tells MiniGameManagerBase the time is over. StopTimer
 * cancels all of this and returns every visual and audio setting to its starting state, ready for
 * another StartMiniGame.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.Singleton;
using Zenbedor.UI;
using UI.Screens;

namespace MiniGames._0.UI
{

    public class Timer : MonoBehaviour
    {
        #region TimeFunctions
        /// <summary>
        /// inspector variables
        /// </summary>
        [SerializeField] private float minuteToEndMiniGame = 60f;

        /// <summary>
        /// privates
        /// </summary>
        private float countTimer;
        /// <summary>
        /// Next whole second at which the pointer and fill advance; these defaults equal the values
        /// for 60 s (-360/60 = -6, 1/60 ≈ .0167), and Start recomputes them.
        /// </summary>
        private float countPointer = 1;
        private float pointerAngleZ = -6;
        private float fill = .0167f;
        private bool startCount = false;
        #endregion

        #region AnimParameters
        [SerializeField] private Image timerBGFill;
        [SerializeField] private Image timerPointer;


        [SerializeField] private GameObject timer;


        private Animation animationTimer;

        private Animator animatorTimer;

        private bool startAnim;

        #endregion

        #region Audio
        private const float WaitEndTimerAnimation = 1f;
        private AudioSource timerAudio;
        [SerializeField] AudioClip audioFinal;
        [SerializeField] AudioClip audioInitial;
        [SerializeField] private GameObject alert;
        #endregion

        #region Awake/Start
        private void Awake()
        {
            animationTimer = timer.GetComponent<Animation>();
            animatorTimer = timer.GetComponent<Animator>();
            timerAudio = GetComponent<AudioSource>();
        }
        private void Start()
        {
            countPointer = 1;
            countTimer = 0;
            // This is float division: with 60 s, each second turns the pointer by -6° and adds
            // 1/60 ≈ 0.0167 fill, giving one full turn and full fill at the end.
            pointerAngleZ = -(360 / minuteToEndMiniGame);
            fill = 1f / minuteToEndMiniGame;
            timerAudio.volume = 1.5f;
            timerAudio.pitch = 1f;
        }

        #endregion

        public void StartMiniGame()
        {
            startCount = true;
            timerAudio.Play();
        }

        private void Update()
        {
            if (!startCount)
            {
                return;
            }
            else if (countTimer >= minuteToEndMiniGame)
            {
                // This branch runs on the frame after countTimer passes the duration, and the same
                // frame also takes the else branch below, so the final clip starts at once while
                // EndTimer comes one second later.
                animatorTimer.SetBool("EndTime", true);
                StartCoroutine(WaitAnimationendTimerLoopEnd());
                startCount = false;
            }

            if (countTimer < minuteToEndMiniGame)
            {
                countTimer += Time.deltaTime;
            }
            else
            {
                timerAudio.loop = false;
                timerAudio.Stop();
                timerAudio.clip = audioFinal;
                timerAudio.Play();
                timerAudio.volume = 1f;
                timerAudio.pitch = 1f;
                startCount = false;
            }

            // Only one step is taken per frame, even if a long frame skips past several whole
            // seconds.
            if (countTimer >= countPointer)
            {
                countPointer++;

                timerPointer.transform.localEulerAngles += new Vector3(0, 0, pointerAngleZ);

                timerBGFill.fillAmount += fill;
            }

            // With 60 s this fires once at 45 s; startAnim keeps it from repeating until ResetTime
            // clears it.
            if (countTimer >= minuteToEndMiniGame / 2 + minuteToEndMiniGame / 4 && !startAnim) // 0.75 of the duration
            {
                animatorTimer.enabled = true;
                animationTimer.Play();
                timerAudio.pitch = 2f;
                timerAudio.volume = 2f;
                timerBGFill.color = Color.red;
                alert.SetActive(true);
                startAnim = true;
            }
        }

        /// <summary>
        /// StopAllCoroutines also cancels a pending EndTimer call started by
        /// WaitAnimationendTimerLoopEnd.
        /// </summary>
        public void StopTimer()
        {
            startCount = false;
            StopAllCoroutines();
            StartCoroutine(ResetTime());
        }

        /// <summary>
        /// Counters and visuals reset at once; the looping initial clip is set but not played until
        /// StartMiniGame, and the animator stays enabled for 1.5 s with EndTime false before being
        /// turned off.
        /// </summary>
        private IEnumerator ResetTime()
        {
            timerPointer.transform.localEulerAngles = Vector3.zero;
            timerBGFill.fillAmount = 0;
            timerBGFill.color = Color.white;
            animatorTimer.SetBool("EndTime", false);
            animatorTimer.enabled = true;
            startAnim = false;

            animationTimer.Stop();
            alert.SetActive(false);
            timerAudio.clip = audioInitial;
            timerAudio.loop = true;
            timerAudio.volume = 1.5f;
            timerAudio.pitch = 1f;
            countTimer = 0;
            countPointer = 1;

            yield return new WaitForSeconds(1.5f);
            animatorTimer.enabled = false;
        }

        /// <summary>
        /// Waits WaitEndTimerAnimation seconds so the end animation can play, then tells the
        /// minigame manager that time is up.
        /// </summary>
        private IEnumerator WaitAnimationendTimerLoopEnd()
        {
            yield return new WaitForSeconds(WaitEndTimerAnimation);
            MiniGameManagerBase.Instance.EndTimer();
        }

    }
}
