/*
 * Switches from the character-presentation virtual camera to the gameplay one after a two-second
 * pause, then starts the mini game's countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;
using _Scripts.Singleton;
using MiniGames;

public class CameraMovimentCinemachine : MonoBehaviour
{
    [SerializeField] CinemachineVirtualCamera camCharacters;
    [SerializeField] CinemachineVirtualCamera camGame;
    private const float WaitCharactersAprsentation = 2f;

    public void StartMiniGame()
    {
        StartCoroutine(WaitToStartGame());
    }

    IEnumerator WaitToStartGame()
    {
        yield return new WaitForSeconds(WaitCharactersAprsentation);
        // The manager cast after these switches requires the active mini game to be a
        // MiniGame0Manager, otherwise it throws.
        camCharacters.gameObject.SetActive(false);
        camGame.gameObject.SetActive(true);
        ((MiniGame0Manager)MonoSingleton<MiniGameManagerBase>.Instance).StartCountMiniGame();
    }
}
