/*
 * Moves a character by setting its NavMeshAgent destination and turning on the Walk animation; the
 * agent is fetched in Awake, so SetPosition relies on Awake having run.
 */
using PlayerAnimations;
using UnityEngine;
using UnityEngine.AI;

namespace _Scripts.Singleton
{
    public class BaseCharacter : MonoBehaviour
    {
        NavMeshAgent navMeshAgent;
        public AnimatorManagerBase animator;

        void Awake()
        {
            navMeshAgent = GetComponent<NavMeshAgent>();
        }

        public void SetPosition(Vector3 localDestination)
        {
            //Move to the local position
            navMeshAgent.SetDestination(localDestination);
            animator.SetAnimation("Walk", true);
        }
    }
}
