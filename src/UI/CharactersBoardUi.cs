/*
 * Shows whose turn it is, player or "ia", by placing, scaling and labelling two portrait panels,
 * and plays the turn-change sequence. ChangeTurnWithAnimation starts WaitAnimationBack. That
 * coroutine moves turnParent to the middle through FixedUpdate, swaps the panels, then moves
 * turnParent back to the corner. The fields i, go and startAnimation link the coroutine to
 * FixedUpdate. countFirstShowTurn decides between the first-turn scale pop and the sliding swap.
 * The fast ChangeTurn path skips the motion and asks BoardManager to show the dice.
 */
using System.Collections;
using BoardController;
using DG.Tweening;
using Misc.Audios;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class CharactersBoardUi : MonoBehaviour
    {
        /// <summary>
        /// middlePos and cornerPos are used as world positions for turnParent. currentTurnPos and
        /// nextTurnpos are read as local positions and copied straight onto playerUI and iaUi, so
        /// the panels only land on them if all of these share a parent space.
        /// </summary>
        [SerializeField] private Transform middlePos;
        [SerializeField] private Transform cornerPos;
        [SerializeField] private Transform currentTurnPos;
        [SerializeField] private Transform nextTurnpos;
        [SerializeField] private GameObject turns;
        [SerializeField] private GameObject turnParent;
        [SerializeField] private GameObject playerUI;
        [SerializeField] private GameObject iaUi;
        [SerializeField] private Image playerTurnImage;
        [SerializeField] private Image iaTurnImage;
        [SerializeField] private Sprite currentTurnSprite;
        [SerializeField] private Sprite nextTurnSprite;
        [SerializeField] private GameObject playerCurrentTurnText;
        [SerializeField] private GameObject playerNextTurnText;
        [SerializeField] private GameObject iaCurrentTurnText;
        [SerializeField] private GameObject iaNextTurnText;
        [SerializeField] private GameObject arrows;
        /// <summary>
        /// Each animator is driven through the "Entry" and "Back" bool parameters set in
        /// WaitAnimationBack.
        /// </summary>
        [SerializeField] private Animator[] parentAnimator;
        [SerializeField] private GameObject trocaText;
        
        /// <summary>
        /// startAnimation and go are set by WaitAnimationBack and read by FixedUpdate; go picks the
        /// middle target when true and the corner when false.
        /// </summary>
        private bool startAnimation;
        private bool go;

        private Vector3 currentTurnScale = new Vector3(1.0f, 1.0f, 1.0f);
        private Vector3 nextTurnScale = new Vector3(0.8f, 0.8f, 0.8f);
        
        [SerializeField] private GameObject mask;
        private Vector3 miniGame0_PlayerPosition = new Vector3(271.7f, 145.5f, 0f);
        private Vector3 miniGame0_IAPosition = new Vector3(1639f, 145.5f, 0f);
        private Vector3 miniGame0_PlayerScale = new Vector3(1f, 1f, 1f);
        private Vector3 miniGame0_IAScale = new Vector3(1f, 1f, 1f);
        
    
        /// <summary>
        /// Progress of the turnParent lerp in FixedUpdate, reset to 0 before each move; the
        /// coroutines declare their own local i and rate, which hide these fields.
        /// </summary>
        private float i = 0;
        /// <summary>
        /// True means the player holds the current turn; it starts true, so Awake lays the player
        /// out as current.
        /// </summary>
        private bool playerTurnRecive = true;
        private float rate = 0.8f;
        /// <summary>
        /// Counts ShowFirstTurn runs since the last SetCount. 0 and 1 select the first-turn pop,
        /// and from 2 on the sliding swap is used.
        /// </summary>
        private int countFirstShowTurn;

        private void Awake()
        {
            turns.SetActive(true);
            ChangeFirstTurn();
        }

        public void BackToGame()
        {
            ChangeFirstTurn();
        }

        /// <summary>
        /// Each step lerps from the current position toward the target with a growing t, so the
        /// move eases out. Lerp clamps t at 1, so once i reaches 1 (about 1.25 s at rate 0.8) the
        /// parent snaps to the target and stays there.
        /// </summary>
        private void FixedUpdate()
        {
            if (startAnimation)
            {
                i += Time.deltaTime * rate;

                if (go)
                {
                    turnParent.transform.position = Vector3.Lerp(turnParent.transform.position, middlePos.position, i);
                }
                else
                {
                    turnParent.transform.position = Vector3.Lerp(turnParent.transform.position, cornerPos.position, i);
                }
            }
        }
        
        /// <summary>
        /// Instant layout for the current playerTurnRecive, with no sound and no dice, used on
        /// Awake and when returning to the game.
        /// </summary>
        private void ChangeFirstTurn()
        {
            if (playerTurnRecive)
            {
                playerUI.transform.localPosition = currentTurnPos.localPosition;
                playerUI.transform.localScale = currentTurnScale;

                iaUi.transform.localPosition = nextTurnpos.localPosition;
                iaUi.transform.localScale = nextTurnScale;

                playerTurnImage.sprite = currentTurnSprite;
                iaTurnImage.sprite = nextTurnSprite;

                playerCurrentTurnText.SetActive(true);
                playerNextTurnText.SetActive(false);
                iaCurrentTurnText.SetActive(false);
                iaNextTurnText.SetActive(true);
            }
            else
            {
                iaUi.transform.localPosition = currentTurnPos.localPosition;
                iaUi.transform.localScale = currentTurnScale;

                playerUI.transform.localPosition = nextTurnpos.localPosition;
                playerUI.transform.localScale = nextTurnScale;

                iaTurnImage.sprite = currentTurnSprite;
                playerTurnImage.sprite = nextTurnSprite;

                playerCurrentTurnText.SetActive(false);
                playerNextTurnText.SetActive(true);
                iaCurrentTurnText.SetActive(true);
                iaNextTurnText.SetActive(false);
            }
        }

        /// <summary>
        /// Stores the new side before starting the coroutine, because WaitAnimationBack and the
        /// methods it calls read playerTurnRecive instead of taking a parameter.
        /// </summary>
        public void ChangeTurnWithAnimation(bool playerTurn)
        {
            playerTurnRecive = playerTurn;
            turns.SetActive(true);
            StartCoroutine(WaitAnimationBack());
        }

        /// <summary>
        /// Timed sequence: 0.5 s entering the middle, 1.1 s for the swap, then 0.41 s leaving. The
        /// mask stays active throughout, and BoardManager is told it is over only at the end.
        /// </summary>
        private IEnumerator WaitAnimationBack()
        {
            mask.SetActive(true);

            // The arrows stay hidden for the very first showing after a reset, when the count is
            // still 0.
            if(countFirstShowTurn < 1)
            {
                arrows.SetActive(false);
            }
            else
            {
                arrows.SetActive(true);
            }

            foreach (Animator anim in parentAnimator)
            {
                anim.SetBool("Entry", true);
                anim.SetBool("Back", false);
            }

            i = 0;
            startAnimation = true;
            go = true;

            yield return new WaitForSeconds(0.5f);

            AudioEvents.ChangeTurn?.Invoke();

            // The animators are disabled while the scripted swap runs, so they stop driving their
            // objects until they are re-enabled below.
            foreach (Animator anim in parentAnimator)
            {
                anim.enabled = false;
            }
            
            // Trace after SetCount: with count 0, ShowFirstTurn(true) raises it to 1, and the
            // check below then runs ShowFirstTurn(false), raising it to 2. The next call sees 2
            // and slides the panels through ChangeTurn with changeFast false.
            if(countFirstShowTurn > 1)
                ChangeTurn(playerTurnRecive, false);
            else
                StartCoroutine(ShowFirstTurn(true));
            
            yield return new WaitForSeconds(1.1f);

            foreach (Animator anim in parentAnimator)
            {
                anim.enabled = true;
            }

            foreach (Animator anim in parentAnimator)
            {
                anim.SetBool("Entry", false);
                anim.SetBool("Back", true);
            }

            // Starts the FixedUpdate move back to the corner by resetting i and setting go to
            // false.
            i = 0;
            startAnimation = true;
            go = false;
            trocaText.SetActive(false);

            yield return new WaitForSeconds(0.41f);
            
            foreach (Animator anim in parentAnimator)
            {
                anim.SetBool("Back", false);
            }

            // ShowFirstTurn increments the count synchronously when started, so on the first
            // showing this check sees 1 and runs the exit pop; later showings see 2 or more and
            // skip it.
            if (countFirstShowTurn < 2)
                StartCoroutine(ShowFirstTurn(false));

            mask.SetActive(false);
            // Set only after the leave phase has finished, not when the swap itself ends.
            BoardManager.Instance.AnimationChangeTurnOver = true;
        }

        /// <summary>
        /// With changeFast true the layout is set in one frame, the sound plays and the dice are
        /// shown. Otherwise ChangeTurnLerp animates the swap, with no sound or dice from this
        /// method.
        /// </summary>
        public void ChangeTurn(bool playerTurn, bool changeFast)
        {
            playerTurnRecive = playerTurn;
            if (changeFast)
            {
                // Only the fast path plays the sound here; on the animated path WaitAnimationBack
                // has already played it just before calling this.
                AudioEvents.ChangeTurn?.Invoke();
                if (playerTurnRecive)
                {
                    playerUI.transform.localPosition = currentTurnPos.localPosition;
                    playerUI.transform.localScale = currentTurnScale;
                    iaUi.transform.localPosition = nextTurnpos.localPosition;
                    iaUi.transform.localScale = nextTurnScale;

                    playerTurnImage.sprite = currentTurnSprite;
                    iaTurnImage.sprite = nextTurnSprite;

                    playerCurrentTurnText.SetActive(true);
                    playerNextTurnText.SetActive(false);
                    iaCurrentTurnText.SetActive(false);
                    iaNextTurnText.SetActive(true);
                }
                else
                {
                    iaUi.transform.localPosition = currentTurnPos.localPosition;
                    iaUi.transform.localScale = currentTurnScale;
                    playerUI.transform.localPosition = nextTurnpos.localPosition;
                    playerUI.transform.localScale = nextTurnScale;

                    iaTurnImage.sprite = currentTurnSprite;
                    playerTurnImage.sprite = nextTurnSprite;

                    playerCurrentTurnText.SetActive(false);
                    playerNextTurnText.SetActive(true);
                    iaCurrentTurnText.SetActive(true);
                    iaNextTurnText.SetActive(false);
                }

                BoardManager.Instance.ShowDice();
            }
            else
            {
                StartCoroutine(ChangeTurnLerp());
            }

        }

        /// <summary>
        /// Slides and scales both panels toward their new slots each frame and keeps the sprites
        /// and labels set for the new side. It also shows trocaText, which WaitAnimationBack hides
        /// later.
        /// </summary>
        private IEnumerator ChangeTurnLerp()
        {
            trocaText.SetActive(true);

            float i = 0;

            if (playerTurnRecive)
            {
                // Moves the incoming panel to sibling index 1, which changes its draw order among
                // its siblings while the two panels cross.
                playerUI.transform.SetSiblingIndex(1);
                while (i < 1)
                {
                    // At 0.3 per second the loop runs about 3.3 s. Because each frame lerps from
                    // the current value, most of the motion happens early.
                    i += Time.deltaTime * 0.3f;

                    playerUI.transform.localPosition = Vector3.Lerp(playerUI.transform.localPosition, currentTurnPos.localPosition, i);
                    playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, currentTurnScale, i);

                    iaUi.transform.localPosition = Vector3.Lerp(iaUi.transform.localPosition, nextTurnpos.localPosition, i);
                    iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, nextTurnScale, i);

                    playerTurnImage.sprite = currentTurnSprite;
                    iaTurnImage.sprite = nextTurnSprite;

                    playerCurrentTurnText.SetActive(true);
                    playerNextTurnText.SetActive(false);
                    iaCurrentTurnText.SetActive(false);
                    iaNextTurnText.SetActive(true);

                    yield return null;
                }
            }
            else
            {
                iaUi.transform.SetSiblingIndex(1);
                while (i < 1)
                {
                    i += Time.deltaTime * 0.3f;

                    iaUi.transform.localPosition = Vector3.Lerp(iaUi.transform.localPosition, currentTurnPos.localPosition, i);
                    iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, currentTurnScale, i);

                    // On this branch the outgoing player panel goes to the next-turn x and z but
                    // with y fixed at -9, not the y of nextTurnpos.
                    Vector3 tempPos = new Vector3(nextTurnpos.localPosition.x, -9, nextTurnpos.localPosition.z);

                    playerUI.transform.localPosition = Vector3.Lerp(playerUI.transform.localPosition, tempPos, i);
                    playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, nextTurnScale, i);

                    iaTurnImage.sprite = currentTurnSprite;
                    playerTurnImage.sprite = nextTurnSprite;

                    playerCurrentTurnText.SetActive(false);
                    playerNextTurnText.SetActive(true);
                    iaCurrentTurnText.SetActive(true);
                    iaNextTurnText.SetActive(false);

                    yield return null;
                }
            }
        }

        /// <summary>
        /// Resets the counter so the next animated change shows the first-turn pop again and hides
        /// the arrows.
        /// </summary>
        public void SetCount()
        {
            countFirstShowTurn = 0;
        }

        /// <summary>
        /// With entry true, the current side grows to 1.2 and the other shrinks to 0.75, the
        /// current side also moving to sibling index 1. With entry false, both settle to 1 and 0.8,
        /// the same values as currentTurnScale and nextTurnScale, for the current and the other
        /// side.
        /// </summary>
        private IEnumerator ShowFirstTurn(bool entry)
        {
            // Runs before the first yield, so the count is already raised when StartCoroutine
            // returns to WaitAnimationBack.
            countFirstShowTurn++;

            float i = 0;
            float rate = 0.8f;

            if (playerTurnRecive)
            {
                if (entry)
                {
                    Vector3 initialCurrentTurnScale = new Vector3(1.2f, 1.2f, 1.2f);
                    Vector3 initialNextTurnScale = new Vector3(0.75f, 0.75f, 0.75f);
                    playerUI.transform.SetSiblingIndex(1);
                    while (i < 1)
                    {
                        i += Time.deltaTime * rate;
                        playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, initialCurrentTurnScale, i);
                        iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, initialNextTurnScale, i);
                        yield return null;
                    }
                }
                else
                {
                    Vector3 initialNextTurnScale = new Vector3(1f, 1f, 1f);
                    Vector3 initialCurrentTurnScale = new Vector3(0.8f, 0.8f, 0.8f);
                    while (i < 1)
                    {
                        i += Time.deltaTime * rate;
                        playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, initialNextTurnScale, i);
                        iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, initialCurrentTurnScale, i);
                        yield return null;
                    }
                }
            }
            else
            {
                if (entry)
                {
                    Vector3 initialCurrentTurnScale = new Vector3(1.2f, 1.2f, 1.2f);
                    Vector3 initialNextTurnScale = new Vector3(0.75f, 0.75f, 0.75f);
                    iaUi.transform.SetSiblingIndex(1);
                    while (i < 1)
                    {
                        i += Time.deltaTime * rate;
                        iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, initialCurrentTurnScale, i);
                        playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, initialNextTurnScale, i);
                        yield return null;
                    }
                }
                else
                {
                    Vector3 initialNextTurnScale = new Vector3(1f, 1f, 1f);
                    Vector3 initialCurrentTurnScale = new Vector3(0.8f, 0.8f, 0.8f);
                    while (i < 1)
                    {
                        i += Time.deltaTime * rate;
                        iaUi.transform.localScale = Vector3.Lerp(iaUi.transform.localScale, initialNextTurnScale, i);
                        playerUI.transform.localScale = Vector3.Lerp(playerUI.transform.localScale, initialCurrentTurnScale, i);
                        yield return null;
                    }
                }
            }
        }

        public void CharactersSemaphore()
        {
        }
        
        /// <summary>
        /// Hides the turn indicators; neither mini-game method restores them, and BackToGame only
        /// re-lays out the panels.
        /// </summary>
        public void CharactersMiniGame()
        {
            turns.SetActive(false);
        }

        public void CharactersMiniGame1()
        {
            turns.SetActive(false);
        }
    }
}
