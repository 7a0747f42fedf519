/*
 * Switches a character between two idle animations every 4 seconds by setting the Animator bools
 * "Idle" and "Idle1". The two coroutines start each other in turn to form the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartIdle : MonoBehaviour
{
    int idleRandom;
    bool inIdle;
    const float idleAgain = 4f;

    [SerializeField] private Animator animator;

    private void Start()
    {
        StartCoroutine(WaitToSetIdle());
    }

    IEnumerator WaitToSetIdle()
    {
        inIdle = true;
        yield return new WaitForSeconds(0.1f);
        // Range(0, 3) yields 0, 1 or 2, and only 2 selects Idle1, so Idle is picked two times in
        // three.
        idleRandom = Random.Range(0, 3);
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

        StartCoroutine(SetIdleAgain());

    }

    IEnumerator SetIdleAgain()
    {
        yield return new WaitForSeconds(idleAgain);

        // Each cycle starts a fresh coroutine; when inIdle is false the loop keeps waiting in 4 s
        // steps.
        if (inIdle)
        {
            StartCoroutine(WaitToSetIdle());
        }
        else
        {
            StartCoroutine(SetIdleAgain());
        }

    }
}
