/*
 * Spawns a matching pilar and middle prefab at the given x, with y and z at zero. One random index
 * of 0 or 1 picks both, so each list needs at least two entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TransitionsCompositions : MonoBehaviour
{
    [SerializeField] private List<GameObject> pilar;
    [SerializeField] private List<GameObject> middle;

    public void ReciveLocalToSpawn(Vector3 pos)
    {
        int randomIndex = Random.Range(0, 2);
        Vector3 posInitial = new Vector3(pos.x, 0, 0);
        
        Instantiate(pilar[randomIndex], posInitial, Quaternion.identity, transform);
        Instantiate(middle[randomIndex], posInitial, Quaternion.identity, transform);
    }
}
