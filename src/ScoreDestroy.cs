/*
 * Destroys its own GameObject 4.5 seconds after the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreDestroy : MonoBehaviour
{
    

    private const float timeToDestroy = 4.5f; 
    void OnEnable()
    {
        StartCoroutine(DestroyThisGameObj());
    }

    private IEnumerator DestroyThisGameObj()
    {
        yield return new WaitForSeconds(timeToDestroy);
        Destroy(this.gameObject);
    }
}
