/*
 * Sends a NavMesh agent to a point near a character. When asked, it checks every half second until
 * the agent is within 0.5 of that point and the turn-change animation is over, then shows the
 * dice.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class FollowCharacter : MonoBehaviour
{
    [SerializeField] private NavMeshAgent navMeshAgent;

    public void Follow(Vector3 characterPos, float speed, bool goToDice)
    {
        navMeshAgent.speed = speed;
        navMeshAgent.acceleration = speed + 2;
        // The target is one unit below the character's x, at a fixed y of 4.21 and z of 1.
        Vector3 pos = new Vector3(characterPos.x - 1f, 4.21f, 1f);
        navMeshAgent.SetDestination(pos);
        if (goToDice) StartCoroutine(Destiny());
    }

    private IEnumerator Destiny()
    {
        if (Mathf.Abs(Vector3.Distance(transform.position, navMeshAgent.destination)) < .5f &&
            BoardController.BoardManager.Instance.AnimationChangeTurnOver)
        {
            BoardController.BoardManager.Instance.ShowDice();
            yield break;
        }

        yield return new WaitForSeconds(.5f);
        StartCoroutine(Destiny());
    }
}
