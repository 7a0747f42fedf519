/*
 * Spawns correct and incorrect items for mini-game 0 in a self-repeating chain. Each spawn waits
 * 1.5 s, picks a kind and a prefab at random and places it. It then schedules the next spawn and a
 * delayed target for the AI. EndGame stops the chain after the spawn that is already waiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Misc.Audios;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpawnItens : MonoBehaviour
{
    [SerializeField] private List<GameObject> correctObjectToInstance;
    [SerializeField] private List<GameObject> incorrectObjectToInstance;
    private GameObject ia;
    private bool corretObject;
    private bool endGame;

    private int randomBool;

    GameObject instance;

    private const float TimeToSpawnAgain = 1.5f;
    private const float FirstSpawnTime = 2f;
    private const int SpawnRange = 10;


    void Start()
    {
        endGame = false;
        ia = ((MiniGame0Manager)MiniGame0Manager.Instance).Ia;
    }

    public void StartMiniGame()
    {
        StartCourotineSpawns();
    }
    
    void StartCourotineSpawns()
    {
        StartCoroutine(Spawns());
    }

    IEnumerator Spawns()
    {
        yield return new WaitForSeconds(TimeToSpawnAgain);
        ToggleBool();
    }

    void RandomItem()
    {
        if (corretObject)
        {
            InstanceObject(correctObjectToInstance[Random.Range(0, correctObjectToInstance.Count)]);
        }
        else
        {
            InstanceObject(incorrectObjectToInstance[Random.Range(0, incorrectObjectToInstance.Count)]);
        }

    }

    void ToggleBool()
    {
        // Range(0, 3) returns 0, 1 or 2, and only 1 picks an incorrect item, so about one spawn in
        // three is incorrect.
        randomBool = Random.Range(0, 3);
        if (randomBool == 1)
        {
            corretObject = false;
        }
        else
        {
            corretObject = true;
        }

        RandomItem();
    }

    void InstanceObject(GameObject obj)
    {
        // Integer Random.Range excludes the maximum, so x is a whole number from -10 to 9.
        var spawnPos = new Vector3(Random.Range(-SpawnRange, SpawnRange), 1, Random.Range(SpawnRange, -SpawnRange));
        GameObject instance = Instantiate(obj, spawnPos, Quaternion.identity, gameObject.transform);
        AudioEvents.EnterNpc?.Invoke();
        instance.transform.eulerAngles = new Vector3(25f, 0f, 0f);

        // Once endGame is set, this item still appears but no further spawn or AI target is
        // scheduled.
        if (endGame) return;
        
        StartCourotineSpawns();
        StartCoroutine(SetAiDelayDestination(instance.transform));
        
    }

    
    IEnumerator SetAiDelayDestination(Transform pos)
    {
        // The 0.5–0.9 s delay is shorter than the 1.5 s spawn wait, so corretObject still
        // describes this item when it is read.
        yield return  new WaitForSeconds(Random.Range(0.5f, 0.9f));
        ((MiniGame0Manager)MiniGame0Manager.Instance).iaDestination.SendIaDestination(pos, corretObject);
    }

    public void EndGame()
    {
        endGame = true;
    }
}
