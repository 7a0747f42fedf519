/*
 * Drives one NPC's NavMeshAgent. Targets added through SetDestination wait in a queue and are sent
 * one at a time, while Update tracks whether the agent is walking and toggles the walk animation
 * that matches the NPC's type. Move, SetPosition and OnClick send the agent straight to a point
 * without using the queue.
 */
using System.Collections.Generic;
using _Scripts.MiniGames._3.NPC;
using CharacterCreationManager;
using PlayerAnimations;
using UnityEngine;

namespace MiniGames._3.NPC
{
    public class NpcDestination : BaseDestination
    {
        /// <summary>
        /// Pending targets; Update dequeues the next one only once IsWalking is false.
        /// </summary>
        Queue<Vector3> listDestination = new Queue<Vector3>();

        [SerializeField] private Vector3 destination;

        [SerializeField] private AnimatorManagerBase _animationManager;
        
        public bool IsWalking;

        private NpcType _type;

        public void SetType(NpcType type)
        {
            _type = type;
        }
        void Awake()
        {
            navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        }

        void Start()
        {
            // Lifts the NPC one unit and casts 100 units down to place it on whatever lies below;
            // with no hit it stays raised.
            transform.position = transform.position + Vector3.up;
            Ray verify = new Ray(transform.position,Vector3.down);
            if (Physics.Raycast(verify,out RaycastHit hit, 100f))
            {
                transform.position = hit.point;
            }
        }
        
        void Update()
        {
            // Arriving turns the walk animation off once and leaving turns it on once, so
            // SetAnimation is called only on a change. Types other than Blind, Old1 and Old2
            // change no animation but still flip IsWalking.
            if (CheckIfIsInDestination())
            {
                if (IsWalking)
                {
                    switch (_type)
                    {
                        case NpcType.Blind:
                            _animationManager.SetAnimation("WalkCego", false);
                            break;
                        case NpcType.Old1:
                            _animationManager.SetAnimation("WalkVelho", false);
                            break;
                        case NpcType.Old2:
                            _animationManager.SetAnimation("WalkVelho2", false);
                            break;
                    }
                    IsWalking = false;
                }
            }
            else if (!IsWalking)
            {
                IsWalking = true;
                switch (_type)
                {
                    case NpcType.Blind:
                        _animationManager.SetAnimation("WalkCego",true);
                        break;
                    case NpcType.Old1:
                        _animationManager.SetAnimation("WalkVelho",true);
                        break;
                    case NpcType.Old2:
                        _animationManager.SetAnimation("WalkVelho2",true);
                        break;
                }
            }
            if (listDestination.Count > 0)
            {
                // Holds the next target back while the agent is still heading to the current one.
                if(IsWalking){return;}
                SetPosition(listDestination.Dequeue());
            }
        }

        public void OnClick()
        {
            var ray = Camera.main.ScreenPointToRay (Input.mousePosition);

            if (Physics.Raycast (ray, out var hit))
            {
                
                // Targets the clicked object's position, not the point the ray hit.
                destination = hit.collider.gameObject.transform.position;
                
                if (navMeshAgent != null)
                {
                    SetPosition(destination);
                }
            }
        }

        public void SetDestination(Vector3 localDestination)
        {
            listDestination.Enqueue(localDestination);
        }

        public void ClearList()
        {
            // Stops the current path as well as dropping the queued targets.
            navMeshAgent.ResetPath();
            listDestination.Clear();
        }
        
        public  void SetPosition(Vector3 localDestination)
        {
            navMeshAgent.SetDestination(localDestination);
        }
        
        override public void Move(Vector3 pos)
        {
            SetPosition(pos);
        }

    }
}
