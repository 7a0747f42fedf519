/*
 * Gives each spawned item a lifetime. 4.5 seconds after every enable it stops being collectable,
 * swaps its model for a death effect, and is destroyed half a second later, five seconds in all.
 */
using UnityEngine;
using System.Collections;

public class Itens : MonoBehaviour
{
    [SerializeField] private GameObject deathEffect;
    [SerializeField] private GameObject item;
    private const float timeToDestroy = 4.5f;
    private const float timeToEffectEnd = .5f;

    private void OnEnable()
    {
        StartCoroutine(DestroyThisGameObj());
    }

    IEnumerator DestroyThisGameObj()
    {
        yield return new WaitForSeconds(timeToDestroy);

        if(transform.GetComponent<BoxCollider>())
        {
            transform.GetComponent<BoxCollider>().enabled = false;
        }

        item.SetActive(false);
        deathEffect.SetActive(true);
        yield return new WaitForSeconds(timeToEffectEnd);
        Destroy(gameObject);
    }
}
