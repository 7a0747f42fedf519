/*
 * Queue NPC for minigame 3, run as a state machine that Arrived checks every 0.6 s. Arriving while
 * Walking makes it Stopped and starts a happiness drain; arriving while Crossing scores a point
 * and sends it to finalPos; arriving while Exiting destroys it. The drain removes 2.5 every 0.5 s
 * until the state is Crossing or Exiting. When happiness reaches zero the NPC heads back to its
 * spawn, the manager removes it from its line and one life is lost. MoveNpc sets the state and
 * feeds waypoints to the destination.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using Misc;
using Misc.Audios;
using MiniGames;
using MiniGames._3;
using MiniGames._3.NPC;
using UnityEngine;

namespace _Scripts.MiniGames._3.NPC
{
    public class Npc : MonoBehaviour
    {
        #region State

        NpcState _state;

        #endregion

        #region NsoHappy

        [SerializeField] public NpcDestination destination;
        /// <summary>
        /// Starts at 100; at 2.5 per 0.5 s tick, an NPC that keeps waiting empties in 40 ticks,
        /// about 20 s.
        /// </summary>
        float happiness = 100f;
        public int currentIndex;
        public Transform localFeedback;
        #endregion
        [SerializeField] private NpcsCharacterCreator character;
        [SerializeField] private SatisfactionBar bar;

        private static Minigame3Manager GameManager => (Minigame3Manager)MiniGameManagerBase.Instance;

        public NpcState State
        {
            get { return _state; }
        }


        public void SetType(NpcType type)
        {
            character.tipo = type;
            destination.SetType(type);
        }
        
        #region Solved
        private void SetState(NpcState state)
        {
            // The satisfaction bar is visible only while the NPC is Stopped.
            bar.gameObject.SetActive(state == NpcState.Stopped);
            _state = state;
        }
        
        /// <summary>
        /// The state changes immediately; the waypoints are then set one after another, 0.5 s
        /// apart.
        /// </summary>
        public IEnumerator MoveNpc(List<Vector3> points, NpcState state)
        {
            SetState(state);
            for (int i = 0; i < points.Count; i++)
            {
                destination.SetDestination(points[i]);
                yield return new WaitForSeconds(.5f);
            }
        }


        #endregion

        #region LifeSystem
        
        private void Start()
        {
            StartCoroutine(Arrived());
        }

        /// <summary>
        /// Each tick starts a fresh coroutine for the next one; Crossing or Exiting ends the chain
        /// without a further deduction.
        /// </summary>
        IEnumerator DescreaseHapiness()
        {
            yield return new WaitForSeconds(0.5f);
            if (_state == NpcState.Crossing) yield break;
            if (_state == NpcState.Exiting) yield break;
            happiness -= 2.5f;
            SetFeeBackHappiness();
            if (happiness <= 0)
            {
                Exit();
                StopCoroutine(DescreaseHapiness());
                yield break;
            }

            StartCoroutine(DescreaseHapiness());
        }

        void SetFeeBackHappiness()
        {
            bar.SetValue(happiness);
        }

        /// <summary>
        /// currentIndex selects both the spawn position to return to and the line that the manager
        /// updates.
        /// </summary>
        private void Exit()
        {
            var points = new List<Vector3>();
            points.Add(GameManager.positionsSpawn[currentIndex].position);
            StartCoroutine(MoveNpc(points, NpcState.Exiting));
            GameManager.RemoveFirstOfTheLine(currentIndex);
            GameManager.UpdateLine(currentIndex);
            GameManager.Lifes--;
            GameManager.itensUi.ShowText(localFeedback.position, false);
            AudioEvents.WrongSound?.Invoke();
        }
        
        #endregion

        #region EnterExit
        /// <summary>
        /// An NPC that arrives while Stopped just keeps waiting; an unknown state throws.
        /// </summary>
        IEnumerator Arrived()
        {
            yield return new WaitForSeconds(0.6f); 
            if (destination.CheckIfIsInDestination())
            {
                switch (_state)
                {
                    case NpcState.Stopped:
                        break;
                    case NpcState.Walking:
                        SetState(NpcState.Stopped);
                        StartCoroutine(DescreaseHapiness());
                        break;
                    case NpcState.Crossing:
                        var points = new List<Vector3>();
                        points.Add(GameManager.finalPos.position);
                        StartCoroutine(MoveNpc(points, NpcState.Exiting));
                        GameManager.PontosPlayer++;
                        AudioEvents.RightSound?.Invoke();
                        GameManager.itensUi.ShowText(localFeedback.position, true);
                        break;
                    case NpcState.Exiting:
                        Destroy(gameObject);
                        yield break;
                    default:
                        throw new System.ArgumentOutOfRangeException();
                }
            }
            // Polling goes on until the Exiting case destroys the object.
            StartCoroutine(Arrived());
        }
        #endregion
    }
}
