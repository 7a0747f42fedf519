/*
 * Drives six traffic lights for MiniGame1Manager. Start shows every light red. StartMiniGame
 * begins a loop that rerolls all six lights every two seconds until the manager reports GameEnded.
 * Each light's state lives in the tag of its semaphore object, "SinalAberto" for open and
 * "SinalFechado" for closed, and SemaphoreIsOpen reads that tag. Each change checks the manager
 * first: crossings and cars can keep a light as it is, and the IA is sent across on green or,
 * rarely, on red.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using MiniGames;
using UnityEngine;

public class SemaphoreController : MonoBehaviour
{
    [SerializeField] private List<GameObject> semaphore;
    /// <summary>
    /// In both material lists, index 0 belongs to the red lamp and index 1 to the green one. High
    /// goes on the active lamp and Low on the other.
    /// </summary>
    [SerializeField] private List<Material> semaphoreLow;
    [SerializeField] private List<Material> semaphoreHigh;
    [SerializeField] private List<GameObject> greenLights;
    [SerializeField] private List<GameObject> redLights;

    private Material[] currentMaterialGreen;
    private Renderer rendererGreen;
    private Material[] currentMaterialRed;
    private Renderer rendererRed;

    private const float WaitToRandomizeAgain = 2f;

    /// <summary>
    /// Count lights set to the same colour in a row, carrying over across lights and rounds. Each
    /// count resets when the other colour is applied.
    /// </summary>
    private int countRed, countGreen, random;

    private void Start()
    {
        countRed = countGreen = 0;

        // The light count is fixed at six, so every list here needs at least six entries.
        for (var i = 0; i < 6; i++)
        {
            rendererGreen = redLights[i].GetComponent<Renderer>();
            currentMaterialGreen = rendererGreen.materials;
            currentMaterialGreen[0] = semaphoreHigh[0];

            semaphore[i].tag = "SinalFechado";
            rendererGreen.materials = currentMaterialGreen;
        }

        for (var i = 0; i < 6; i++)
        {
            rendererGreen = greenLights[i].GetComponent<Renderer>();
            currentMaterialGreen = rendererGreen.materials;
            currentMaterialGreen[0] = semaphoreLow[1];

            rendererGreen.materials = currentMaterialGreen;
        }
    }

    public void StartMiniGame()
    {
        RandomizeSemaphoreLight();
    }

    private void RandomizeSemaphoreLight()
    {
        for (var i = 0; i < 6; i++)
        {
            rendererGreen = greenLights[i].GetComponent<Renderer>();
            // The shared array, as each materials read would make new material copies.
            currentMaterialGreen = rendererGreen.sharedMaterials;
            rendererRed = redLights[i].GetComponent<Renderer>();
            currentMaterialRed = rendererRed.sharedMaterials;

            // For example, after lights 0 and 1 turn green, countGreen is 2, so light 2 is forced
            // red. Applying red resets countGreen to 0. A forced choice that gets skipped leaves
            // the count as it was, so forcing continues with the next light.
            if (countGreen >= 2)
                random = 1;
            else if (countRed >= 2)
                random = 0;
            else
                random = Random.Range(0, 2);

            if (random == 0)
                SetSemaphoreGreen(i);
            else
                SetSemaphoreRed(i);
        }

        RestartCourotine();
    }

    private void SetSemaphoreGreen(int i)
    {
        // A light is left unchanged when CheckCarBolean is true for its index, and the green count
        // is not advanced.
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).CheckCarBolean(i)) return;
        
        semaphore[i].tag = "SinalAberto";
        countGreen++;
        countRed = 0;
        currentMaterialGreen[0] = semaphoreHigh[1];
        currentMaterialRed[0] = semaphoreLow[0];
        rendererGreen.materials = currentMaterialGreen;
        rendererRed.materials = currentMaterialRed;

        // The IA is sent to cross only if it is not already crossing and waits at this light.
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).IaIsCrossing) return;
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).IaIndex == i)
            ((MiniGame1Manager)MiniGameManagerBase.Instance).SendIaToCross();
    }

    private void SetSemaphoreRed(int i)
    {
        // A light is never turned red under a player or IA who is crossing at it.
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).PlayerIsCrossing &&
            ((MiniGame1Manager)MiniGameManagerBase.Instance).PlayerIndex == i) return;
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).IaIsCrossing &&
            ((MiniGame1Manager)MiniGameManagerBase.Instance).IaIndex == i) return;

        countRed++;
        countGreen = 0;
        currentMaterialRed[0] = semaphoreHigh[0];
        currentMaterialGreen[0] = semaphoreLow[1];

        semaphore[i].tag = "SinalFechado";
        ((MiniGame1Manager)MiniGameManagerBase.Instance).CarCanRide(i, true);
        rendererGreen.materials = currentMaterialGreen;
        rendererRed.materials = currentMaterialRed;

        if (((MiniGame1Manager)MiniGameManagerBase.Instance).IaIsCrossing) return;
        // Random.Range(0, 21) gives 0 to 20, so a crossing on red happens with a 1 in 21 chance
        // per red change at the IA's light.
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).IaIndex == i && Random.Range(0, 21) == 10)
            ((MiniGame1Manager)MiniGameManagerBase.Instance).SendIaToCrossInRed();
    }

    private void RestartCourotine()
    {
        StartCoroutine(RandomizeSemaphoreAgain());
    }

    private IEnumerator RandomizeSemaphoreAgain()
    {
        yield return new WaitForSeconds(WaitToRandomizeAgain);
        // GameEnded is checked after the wait, so the loop stops without starting another round.
        if (((MiniGame1Manager)MiniGameManagerBase.Instance).GameEnded) yield break;
        RandomizeSemaphoreLight();
    }

    public bool SemaphoreIsOpen(bool playerTurn)
    {
        // Reads the light at the player's index on the player's turn, and at the IA's index
        // otherwise.
        return semaphore[
                playerTurn
                    ? ((MiniGame1Manager)MiniGameManagerBase.Instance).PlayerIndex
                    : ((MiniGame1Manager)MiniGameManagerBase.Instance).IaIndex]
            .CompareTag("SinalAberto");
    }

    public bool SemaphoreIsOpen(int index) => semaphore[index].CompareTag("SinalAberto");
}
