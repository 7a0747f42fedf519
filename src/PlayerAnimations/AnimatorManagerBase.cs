/*
 * Drives a character's Animator through boolean parameters and keeps it cycling between two idle
 * animations when nothing else is playing. Every change first calls ResetBoolsOfAnimations, which
 * stops the three tracked coroutines and clears the common bools, so at most one timer chain is
 * live. Timed one-shots return to idle after a fixed delay, and toggled states return to idle when
 * switched off. The idle chain re-rolls its idle variant every four seconds while State stays
 * Idle.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using UnityEngine;

namespace PlayerAnimations
{
    public class AnimatorManagerBase : MonoBehaviour
    {
        private Animator animator;
        private Animation animationCharacter;
        private float animationTime;
        private int idleRandom;
        /// <summary>
        /// Seconds between idle re-rolls in SetIdleAgain.
        /// </summary>
        private const float idleAgain = 4;
        [SerializeField] private GameObject stars;

        /// <summary>
        /// These handles let ResetBoolsOfAnimations stop pending timers before a new animation
        /// starts. Without that, an old timer could drop the character back to idle in the middle
        /// of an animation.
        /// </summary>
        private Coroutine setBoolFalseRoutine;
        private Coroutine waitToSetIdleRoutine;
        private Coroutine setIdleAgainRoutine;

        /// <summary>
        /// Hashes for some of the bools. The rest are set by name, which reaches the same Animator
        /// parameter.
        /// </summary>
        private static readonly int Tonto = Animator.StringToHash("Tonto");
        private static readonly int Walk = Animator.StringToHash("Walk");
        private static readonly int SurpriseFoot = Animator.StringToHash("SurpriseFoot");
        private static readonly int SurpriseCloth = Animator.StringToHash("SurpriseCloth");
        private static readonly int Hello = Animator.StringToHash("Hello");
        public AnimationStateEnum State { get; set; } = AnimationStateEnum.Idle;

        void Awake()
        {
            animator = GetComponent<Animator>();
            animationCharacter = GetComponent<Animation>();
        }

        void Start()
        {
            State = AnimationStateEnum.Idle;
            SetIdle();
        }

        /// <summary>
        /// Stops the timers first, because the coroutines would otherwise go on setting bools on
        /// the disabled Animator.
        /// </summary>
        public void Disable()
        {
            
            ResetBoolsOfAnimations();
            animator.enabled = false;
            animationCharacter.enabled = false;
            CameraPrintPlayer.Instance.Print();
        }

        /// <summary>
        /// The enum member's name is used as the bool name, so each non-Idle member must match a
        /// case below or an Animator parameter.
        /// </summary>
        public void SetAnimationState(AnimationStateEnum state)
        {
            State = state;
            if(State == AnimationStateEnum.Idle)
            {
                SetIdle();
            }
            else
            {
                SetAnimation(State.ToString(),true);
            }
        }
        
        public void SetAnimation(string animatorBoolean, bool state)
        {
            ResetBoolsOfAnimations();

            // Hello and the two Surprise cases are one-shots: the bool stays on for animationTime
            // seconds (2.2 for Hello), and then SetBoolFalse enters the idle chain.
            switch (animatorBoolean)
            {
                case "Hello":
                    animator.SetBool(Hello, state);
                    animationTime = 2.2f;
                    setBoolFalseRoutine = StartCoroutine(SetBoolFalse());
                    break;
                case "SurpriseCloth":
                    animator.SetBool(SurpriseCloth, state);
                    animationTime = 2.11f;
                    setBoolFalseRoutine = StartCoroutine(SetBoolFalse());
                    break;
                case "SurpriseFoot":
                    animator.SetBool(SurpriseFoot, state);
                    animationTime = 2.14f;
                    setBoolFalseRoutine = StartCoroutine(SetBoolFalse());
                    break;
                case "Walk":
                    animator.SetBool(Walk, state);
                    if(!state)
                        SetIdle();
                    break;
                // ResetBoolsOfAnimations does not clear Correndo, Girar, Vitoria1-3 or Derrota, so
                // these stay set until they are called again with false.
                case "Correndo":
                    animator.SetBool("Correndo", state);
                    if (!state) 
                        SetIdle();
                    break;
                case "Tonto":
                    animator.SetBool(Tonto, state);
                    // The net effect is that the stars end up active exactly when state is true.
                    stars.SetActive(true);
                    if(!state)SetIdle();
                    stars.SetActive(state);
                    break;
                // The Vitoria and Derrota cases never start the idle chain themselves.
                case "Vitoria1":
                    animator.SetBool("Vitoria1", state);
                    break;
                
                case "Vitoria2":
                    animator.SetBool("Vitoria2", state);
                    break;
                
                case "Vitoria3":
                    animator.SetBool("Vitoria3", state);
                    break;
                
                case "Derrota":
                    animator.SetBool("Derrota", state);
                    break;
                
                case "Idle1":
                    animator.SetBool("Idle1", state);
                    if(!state)SetIdle();
                    break;
                case "Girar":
                    animator.SetBool("Girar", state);
                    if(!state) 
                        SetIdle();
                    break;
                default:
                    //metodo de teste para setar qualquer animação que não esteja inclusa acima;
                    animator.SetBool(animatorBoolean, state);
                    if(!state)SetIdle();
                    break;
            }
            // Plays the legacy Animation component's default clip after every change.
            animationCharacter.Play();
        }

        /// <summary>
        /// Cancels the timers before clearing the bools, so no pending coroutine can set an idle
        /// bool afterwards.
        /// </summary>
        private void ResetBoolsOfAnimations()
        {
            if (setBoolFalseRoutine != null) StopCoroutine(setBoolFalseRoutine);
            if (waitToSetIdleRoutine != null) StopCoroutine(waitToSetIdleRoutine);
            if (setIdleAgainRoutine != null) StopCoroutine(setIdleAgainRoutine);
            
            animator.SetBool("Hello",false);
            animator.SetBool("Idle",false);
            animator.SetBool("Idle1",false);
            animator.SetBool("SurpriseCloth",false);
            animator.SetBool("SurpriseFoot",false);
            animator.SetBool("Walk",false);
            animator.SetBool("Tonto",false);
            
            animator.SetBool("WalkVelho", false);
            animator.SetBool("WalkVelho2", false);
            animator.SetBool("WalkCego", false);
        }
        
        /// <summary>
        /// Only the one-shot cases start this, and it leaves the one-shot by entering the idle
        /// chain.
        /// </summary>
        private IEnumerator SetBoolFalse()
        {
            yield return new WaitForSeconds(animationTime);
            SetIdle();
        }
        
        private void SetIdle()
        {
            ResetBoolsOfAnimations();
            waitToSetIdleRoutine = StartCoroutine(WaitToSetIdle());
        }

        /// <summary>
        /// State becomes Idle at once, but the idle bool is set 0.1 s later, after
        /// ResetBoolsOfAnimations has cleared the previous one.
        /// </summary>
        private IEnumerator WaitToSetIdle()
        {
            State = AnimationStateEnum.Idle;
            yield return new WaitForSeconds(0.1f);
            
            // Range(0, 3) yields 0, 1 or 2, so Idle1 is picked one time in three and Idle the
            // other two.
            idleRandom = UnityEngine.Random.Range(0, 3);
            
            if (idleRandom == 2)
            {
                animator.SetBool("Idle", false);
                animator.SetBool("Idle1", true);
            }
            else
            {
                animator.SetBool("Idle1", false);
                animator.SetBool("Idle", true);
            }
            
            setIdleAgainRoutine = StartCoroutine(SetIdleAgain());
        }
        
        /// <summary>
        /// Every four seconds: if State is still Idle, re-roll the idle variant; otherwise keep
        /// waiting in four-second steps without touching the animator.
        /// </summary>
        private IEnumerator SetIdleAgain()
        {
            yield return new WaitForSeconds(idleAgain);
            
            if (State == AnimationStateEnum.Idle)
            {
                waitToSetIdleRoutine = StartCoroutine(WaitToSetIdle());
            }
            else
            {
                setIdleAgainRoutine = StartCoroutine(SetIdleAgain());
            }
            
        }
        
        
        
    }
    
}
