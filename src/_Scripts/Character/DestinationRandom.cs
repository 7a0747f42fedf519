/*
 * Moves a character among InitialScreenCamera's walk points, marking each chosen point in the
 * shared hasPoint flags so other walkers skip it. Start picks the first point. A coroutine polls
 * every 0.5 s until arrival, waits 5 to 9 whole seconds (the int Range excludes 10), then picks
 * again and frees the previous point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace _Scripts.Character
{
    public class DestinationRandom : MonoBehaviour
    {
        [SerializeField] private CharacterCreationManager.BaseDestination destination;
        [SerializeField] private int point;
        private int auxPoint = -1;

        #region Get Destination

        private void Start()
        {
            SetRandomDestination();
        }


        IEnumerator DelayToNextPoint()
        {
            if (!destination.CheckIfIsInDestination())
            {
                yield return new WaitForSeconds(0.5f);
                StartCoroutine(DelayToNextPoint());
                yield break;
            }

            yield return new WaitForSeconds(Random.Range(5, 10));
            SetRandomDestination();
        }

        int GenerateRandomPoint()
        {
            return Random.Range(0, InitialScreenCamera.Instance.pointsToWalk.Count);
        }

        void SetRandomDestination()
        {
            point = GenerateRandomPoint();
            // Draws again until it finds a free point; the walker's own current point is still
            // marked, so it always moves to a different one.
            if (InitialScreenCamera.Instance.hasPoint[point])
            {
                SetRandomDestination();
                return;
            }

            // auxPoint is -1 until a first point is held, so nothing is freed on the first pick.
            if (auxPoint >= 0) InitialScreenCamera.Instance.hasPoint[auxPoint] = false;
            auxPoint = point;
            destination.Move(InitialScreenCamera.Instance.pointsToWalk[point].position);
            InitialScreenCamera.Instance.hasPoint[point] = true;
            StartCoroutine(DelayToNextPoint());
        }

        #endregion
    }
}
