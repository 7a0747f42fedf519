/*
 * Plays an intro by enabling five cameras one after another, then raises the back button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamerasController : MonoBehaviour
{
    [SerializeField] private List<GameObject> cameras;
    [SerializeField] private BackToFirstScreen _backToFirstScreen;

    private void Start()
    {
        StartCoroutine(Show());
    }

    private IEnumerator Show()
    {
        // Cumulative times: cameras 0 to 4 turn on at 0, 0.5, 3, 4.5 and 6 seconds and the button
        // rises at 8 seconds, so the list needs at least five entries.
        cameras[0].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        cameras[1].SetActive(true);
        yield return new WaitForSeconds(2.5f);
        cameras[2].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        cameras[3].SetActive(true);
        yield return new WaitForSeconds(1.5f);
        cameras[4].SetActive(true);
        yield return new WaitForSeconds(2f);
        _backToFirstScreen.ShowButton();
    }
}
