/*
 * Runs the countdown before a mini game. After one second it activates every object in cenas, then
 * 2.4 seconds later it calls StartGame on the current MiniGameManagerBase instance.
 */
using System.Collections;
using System.Collections.Generic;
using _Scripts.Singleton;
using MiniGames;
using UnityEngine;

public class CountStartMiniGame : MonoBehaviour
{
    [SerializeField] List<GameObject> cenas;

    const float AnimationsTime = 2.4f;

    public void StarMiniGame()
    {
        StartCoroutine(WaitToStarCount());
    }

    private IEnumerator WaitToStarCount()
    {
        yield return new WaitForSeconds(1f);

        for (var i = 0; i < cenas.Count; i++)
        {
            cenas[i].SetActive(true);
        }

        StartCoroutine(EndAnimation());
    }

    private IEnumerator EndAnimation()
    {
        yield return new WaitForSeconds(AnimationsTime);
        // The game starts 3.4 seconds after StarMiniGame in total: the one second delay plus
        // AnimationsTime.
        MiniGameManagerBase.Instance.StartGame();
    }
}
