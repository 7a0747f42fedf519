/*
 * Base for movers driven by a NavMeshAgent; subclasses implement Move, and arrival means within
 * 0.5 units of the agent's destination.
 */
using UnityEngine;
using UnityEngine.AI;

namespace CharacterCreationManager
{
    public abstract class BaseDestination : MonoBehaviour
    {
        public NavMeshAgent navMeshAgent;

        public abstract void Move(Vector3 pos);

        public bool CheckIfIsInDestination()
        {
            return Vector3.Distance(transform.position, navMeshAgent.destination) < 0.5f;
        }
    }
}
