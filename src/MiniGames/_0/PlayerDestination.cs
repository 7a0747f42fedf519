/*
 * Moves a NavMesh-driven character either straight to a clicked point or through a queue of
 * points, and switches walk or run animations by its distance to the agent's target. Update treats
 * being within 0.5 units of that target as stopped, and only then takes the next queued point, so
 * queued points are walked one after another. Trigger contacts are dispatched by tag to whichever
 * minigame manager MiniGameManagerBase.Instance holds, cast to the type that tag belongs to.
 * SetPosition re-arms triggerOnce so that a "RunDestination" contact advances the player index
 * once per move.
 */
using System.Collections.Generic;
using Misc.Audios;
using UnityEngine;
using UnityEngine.AI;

namespace MiniGames._0
{
    public class PlayerDestination : MonoBehaviour
    {
        [SerializeField]
        private Vector3 destination;
        public NavMeshAgent navMeshAgent;
        /// <summary>
        /// Cleared by Awake and by each SetPosition, and set by the first "RunDestination" contact,
        /// so PlayerIndex advances only once for a single move.
        /// </summary>
        private bool triggerOnce;

        /// <summary>
        /// Points waiting to be walked to, in the order they were added; Update dequeues one only
        /// when the agent is not walking.
        /// </summary>
        private Queue<Vector3> listDestination = new();

        private const float WaitEndApresentation = 2.2f;

        /// <summary>
        /// Records which animation state was last sent, so Update calls SetAnimation only when the
        /// state changes and not on every frame.
        /// </summary>
        public bool IsWalking;

        [SerializeField]
        private Transform feedbackPos;

        private void Awake()
        {
            navMeshAgent = GetComponent<NavMeshAgent>();
            triggerOnce = false;
        }

        private void Start()
        {
            // Garantir que o personagem esteja no chão
            transform.position += Vector3.up; // Garantir que o personagem está ligeiramente acima do chão
            RaycastHit hit;
            // The ray starts one unit above the spawn point and reaches 100 units down, so ground
            // up to 99 units below the spawn is found; on a miss the character stays one unit
            // higher than placed.
            if (Physics.Raycast(new Ray(transform.position, Vector3.down), out hit, 100f))
            {
                transform.position = hit.point; // Colocar o personagem diretamente no ponto de colisão
            }
        }

        public void StartMiniGame0()
        {
        }

        private void Update()
        {
            // Closer than 0.5 units counts as arrived. For example, 0.4 away stops the animations
            // and 0.6 away starts them.
            if (Mathf.Abs(Vector3.Distance(transform.position, navMeshAgent.destination)) < 0.5)
            {
                if (IsWalking)
                {
                    MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Walk", false);
                    // Both animations are turned off because IsWalking does not record which of
                    // the two was started.
                    MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Correndo", false);
                    IsWalking = false;
                }
            }
            else
            {
                if (IsWalking == false)
                {
                    IsWalking = true;

                    // Speeds below 10 play "Walk" and 10 or more play "Correndo", the same
                    // threshold SetPosition uses.
                    if (navMeshAgent.speed < 10)
                    {
                        MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Walk", true);
                    }
                    else
                    {
                        MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Correndo", true);
                    }
                }
            }
            // IsWalking was updated above in this same frame, so the next queued point is taken in
            // the frame the agent comes within 0.5 units of the current one.
            if (listDestination.Count > 0)
            {
                if (IsWalking == true) return;
                SetPosition(listDestination.Dequeue());
            }
        }

        public void OnClick(LayerMask _layerMask)
        {
            RaycastHit hit;

            // Only the given layers are hit and there is no distance limit; a miss leaves both
            // destination and the current path unchanged.
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.MaxValue, _layerMask))
            {
                destination = hit.point;

                if (navMeshAgent != null)
                {
                    SetPosition(destination);
                }
            }
        }

        /// <summary>
        /// Only enqueues the point. The agent moves to it when Update finds the character stopped,
        /// unlike SetPosition, which moves it at once.
        /// </summary>
        public void SetDestination(Vector3 localDestination)
        {
            listDestination.Enqueue(localDestination);
        }

        /// <summary>
        /// Drops the current path together with every point still waiting in the queue.
        /// </summary>
        public void ClearList()
        {
            navMeshAgent.ResetPath();
            listDestination.Clear();
        }

        /// <summary>
        /// Sends the agent straight to the point without using the queue, and re-arms the
        /// "RunDestination" trigger for the new move.
        /// </summary>
        public void SetPosition(Vector3 localDestination)
        {
            navMeshAgent.SetDestination(localDestination);
            // From speed 10 up Update plays "Correndo" instead.
            if (navMeshAgent.speed < 10)
            {
                MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Walk", true);
            }
            triggerOnce = false;
        }

        /// <summary>
        /// Each tag is checked on its own. Correct and incorrect items are destroyed on contact and
        /// score +1 or -1 in minigame 0. The other tags drive the minigame 1, 2 and 3 managers.
        /// </summary>
        public void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("CorrectItem"))
            {
                ((MiniGame0Manager)MiniGameManagerBase.Instance).ShowText(feedbackPos, true);
                Destroy(other.gameObject);
                ((MiniGame0Manager)MiniGameManagerBase.Instance).SetScore(1, true);
                ((MiniGame0Manager)MiniGameManagerBase.Instance).SetCorrectAndIncorretItensValue(1, true, true);
                AudioEvents.Right2Sound?.Invoke();
            }
            if (other.CompareTag("IncorrectItem"))
            {
                ((MiniGame0Manager)MiniGameManagerBase.Instance).ShowText(feedbackPos, false);
                Destroy(other.gameObject);
                ((MiniGame0Manager)MiniGameManagerBase.Instance).SetScore(-1, true);
                ((MiniGame0Manager)MiniGameManagerBase.Instance).SetCorrectAndIncorretItensValue(1, false, true);
                AudioEvents.WrongSound?.Invoke();
            }
            if (other.CompareTag("RunDestination"))
            {
                Destroy(other.gameObject);
                // Only the first "RunDestination" contact after a SetPosition advances PlayerIndex
                // and clears PlayerIsCrossing.
                if (!triggerOnce)
                {
                    ((MiniGame1Manager)MiniGameManagerBase.Instance).PlayerIndex++;
                    ((MiniGame1Manager)MiniGameManagerBase.Instance).PlayerIsCrossing = false;
                    triggerOnce = true;
                }

                // "Walk" is turned off on every "RunDestination" contact, including repeated ones.
                MiniGameManagerBase.Instance.playerAnimationsManager.SetAnimation("Walk", false);
            }

            if (other.CompareTag("InitalPos"))
            {
                // The start marker's parent must be a valid StreetCrossSlot; the camera change
                // then runs on the manager for timeToViewStreetCross.
                if (!other.transform.parent.GetComponent<MiniGames._2.StreetCrossSlot>().IsValid) return;
                Debug.Log("Trigger");
                ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).StartCoroutine(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).CameraChange(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).timeToViewStreetCross));
            }

            if (other.CompareTag("EndPos"))
            {
                if (!other.transform.parent.TryGetComponent(out MiniGames._2.StreetCrossSlot streetCrossSlot)) return;
                if (!streetCrossSlot.IsValid) return;
                // Goes on only when the strip controller whose right slot is this slot has the
                // same strip as the player's current PlayerStripIndex.
                if (((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).stripControllers.Find(c => c.FindRight() == streetCrossSlot).strip != ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).PlayerStripIndex) return;
                Debug.Log("Trigger");
                ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).AddStrip(true);
                // The index PlayerStripIndex - 1 is read after AddStrip(true) has run.
                StartCoroutine(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).Inputs.BackStreet(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).stripControllers[((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).PlayerStripIndex - 1]));
                StartCoroutine(CheckIfOtherIsWrong());
            }

            if (other.CompareTag("FinalPos"))
            {
                // While BackingPlayer is set, a second BackCrossPlayer coroutine is not started.
                if (((MiniGames._3.Minigame3Manager)MiniGameManagerBase.Instance).BackingPlayer) return;
                StartCoroutine(((MiniGames._3.Minigame3Manager)MiniGameManagerBase.Instance).BackCrossPlayer());
            }
        }

        /// <summary>
        /// Waits 0.3 seconds, then sends the opponent's strip back if IaRight is false and
        /// IAStripIndex is still inside stripControllers. Both flags are cleared afterwards in
        /// every case.
        /// </summary>
        private System.Collections.IEnumerator CheckIfOtherIsWrong()
        {
            yield return new WaitForSeconds(.3f);
            if (!((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).Inputs.IaRight && ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).IAStripIndex < ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).stripControllers.Count)
            {
                StartCoroutine(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).Inputs.BackStreet(((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).stripControllers[((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).IAStripIndex]));
            }
            ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).Inputs.playerRight = false;
            ((MiniGames._2.Minigame2Manager)MiniGameManagerBase.Instance).Inputs.IaRight = false;
        }

    }
}
