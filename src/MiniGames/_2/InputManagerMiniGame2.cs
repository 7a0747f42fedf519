/*
 * Turns a mouse click on a street slot into a crossing attempt for the player and, from the same
 * click, starts the computer's attempt. Update accepts clicks only after the presentation has
 * ended and before the game ends, and only while neither navmesh agent has a path and no strip
 * reset is pending. CastInput raycasts from the manager's camera and accepts only a
 * StreetCrossSlot whose parent StreetCrossController matches the player's current strip index. It
 * then runs Move for the player at once and, through GoIa, for the computer 0.6 s later, using the
 * slot Minigame2Manager.ChooseStreetIa picks. Move either walks the agent across a valid slot or
 * hands a wrong pick to Minigame2Manager.Wrong.
 */
using System.Collections;
using MiniGames._0;
using UnityEngine;

namespace MiniGames._2
{
    public class InputManagerMiniGame2 : MonoBehaviour
    {
        [SerializeField]
        PlayerDestination playerDestination;

        [SerializeField]
        private IADestination iaDestination;

        Vector3 initalPositionPlayer;

        Vector3 initialPositionIA;
        /// <summary>
        /// Set true when the computer reaches a valid slot; together with playerRight it decides
        /// whether a wrong computer pick resets the player's strip.
        /// </summary>
        public bool IaRight;
        public bool playerRight;
        private bool canClick = false;
        public bool CanClick
        {
            get => canClick;
            set
            {
                canClick = value;
            }
        }
        /// <summary>
        /// Set by a wrong player pick and cleared by BackStreet; while true, Update keeps clicks
        /// blocked.
        /// </summary>
        bool backStreet;
        public StreetCrossSlot auxStreet;
        private void Start()
        {
            initalPositionPlayer = playerDestination.transform.position;
            initialPositionIA = iaDestination.transform.position;
            
            
        }
        private void Update()
        {
            // In these early-return states canClick is not recomputed, so a value written through
            // CanClick stays in force.
            if (MiniGameManagerBase.Instance.GameEnded)
                return;
            if (!MiniGameManagerBase.Instance.endApresentation)
                return;

            // Once past the checks above, canClick is recomputed every frame, so a value set by
            // BackClick or the CanClick setter lasts only until the next Update.
            if (iaDestination.navMeshAgent.hasPath || playerDestination.navMeshAgent.hasPath || backStreet)
            {
                canClick = false;
            }
            else
            {
                canClick = true;
            }
            if (Input.GetMouseButtonDown(0) == false)
            {
                return;
            }
            if (canClick == false)
            {
                return;
            }
            CastInput();
        }
        IEnumerator BackClick()
        {
        yield return new WaitForSeconds(1);
            canClick = true;
        }
        private void CastInput()
        {
            if(canClick == false)
            {
                return;
            }
            canClick = false;
            StartCoroutine(BackClick());
            Debug.Log("Click");
            Ray ray = MiniGameManagerBase.Instance.cameraMain.ScreenPointToRay(Input.mousePosition);

            RaycastHit hit = new RaycastHit();
            if (!Physics.Raycast(ray, out hit))
                return; 
            if (!hit.transform.TryGetComponent(out StreetCrossSlot crossSlot))
                return;
            if (!crossSlot.transform.parent.TryGetComponent(out StreetCrossController controller))
                return;
            // Clicks on any strip other than the player's current one are ignored; the cast
            // assumes the manager instance is a Minigame2Manager.
            if (controller.strip != ((Minigame2Manager)MiniGameManagerBase.Instance).PlayerStripIndex)
                return;
            StartCoroutine(BackClick());

            canClick = false;
            playerDestination.ClearList();
            StartCoroutine(Move(crossSlot, false, controller));
            // The computer picks at the same moment as the player, from the computer's own strip
            // index, until it has crossed every strip.
            if (((Minigame2Manager)MiniGameManagerBase.Instance).IAStripIndex >= ((Minigame2Manager)MiniGameManagerBase.Instance).stripControllers.Count)
                return;
            // The slot comes from the computer's own strip, and GetStrip finds the controller that
            // owns it so Move can light that strip's semaphores.
            StreetCrossSlot street = ((Minigame2Manager)MiniGameManagerBase.Instance).ChooseStreetIa();
            StreetCrossController iaStrip = ((Minigame2Manager)MiniGameManagerBase.Instance).GetStrip(street);
            StartCoroutine(GoIa(street, iaStrip));
        }
        IEnumerator GoIa(StreetCrossSlot street, StreetCrossController iaStrip)
        {
            yield return new WaitForSeconds(.6f);
            StartCoroutine(Move(street, true, iaStrip));
        }
        /// <summary>
        /// Clears backStreet, puts every slot of the given strip back to hidden and white with a
        /// red semaphore, then turns the valid slot's semaphore back to green.
        /// </summary>
        public IEnumerator BackStreet(StreetCrossController controller)
        {
            yield return new WaitForSeconds(.01f);
            backStreet = false;
            controller.ResetStrip();
            controller.HighLightSemaphore(controller.FindRight(), true);
            Debug.Log("BackStreet");
        }
        public IEnumerator Move(StreetCrossSlot slot, bool ia, StreetCrossController controller)
        {
            if (ia is false)
            {
                // The strip's valid street is revealed before the validity check, so a wrong pick
                // still shows where the right crossing was.
                controller.StreetVisible(true);

                if (!slot.IsValid)
                {
                    ((Minigame2Manager)MiniGameManagerBase.Instance).Wrong(slot, ia);
                    StartCoroutine(slot.HighLightNumberWrong());
                    backStreet = true;
                    yield break;
                }
                playerDestination.ClearList();
                // The agent first goes to the slot's start point and, half a second later, is sent
                // on to its end point.
                playerDestination.SetDestination(slot.StreetLocalInitial.position);
                yield return new WaitForSeconds(.5f);
                playerDestination.SetDestination(slot.StreetLocalEnd.position);
                playerRight = true;
                controller.HighLightSemaphore(slot, false);
                controller.HightLightRightNumber();
                yield break;
            }
            if (!slot.IsValid)
            {
                ((Minigame2Manager)MiniGameManagerBase.Instance).Wrong(slot, ia);
                yield return new WaitForSeconds(.6f);
                // A strip reset happens only when neither side has reached a valid slot; it resets
                // the player's current strip even though the computer made this pick.
                if (!IaRight && !playerRight)
                { 
                    StartCoroutine(BackStreet(((Minigame2Manager)MiniGameManagerBase.Instance).stripControllers[((Minigame2Manager)MiniGameManagerBase.Instance).PlayerStripIndex]));
                    IaRight = false;
                    playerRight = false;
                }
            
                yield break;

            }

            controller.StreetVisible(true);

            // The computer path mirrors the player path but uses the StreetIaLocal and StreetIaEnd
            // points.
            IaRight = true;
            
            iaDestination.ClearList();
            iaDestination.SetDestination(slot.StreetIaLocal.position);
            yield return new WaitForSeconds(.5f);
            
            iaDestination.SetDestination(slot.StreetIaEnd.position);
           
            controller.HighLightSemaphore(slot, false);
            controller.HightLightRightNumber();

        }
        /// <summary>
        /// Clears the queued destinations of the player's agent when player is true, otherwise
        /// those of the computer's agent.
        /// </summary>
        public void BackPos(bool player)
        {
            if (player)
            {
                playerDestination.ClearList();
                return;
            }
            else
            {
                iaDestination.ClearList();
                return;
            }
          
        }

        
    }
}
