/*
 * Drives the camera sequence of the crossing mini-game by switching which camera object is active.
 * StartGame runs a timed intro: 1 s, then 2 s on the second intro camera, then the gameplay
 * camera. One second later it asks MiniGame1Manager to start the countdown. During play,
 * CameraToLocal steps through the cameras list after a short delay, and SendCameraToEnd turns
 * every camera off except the end one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamerasMiniGame1Controller : MonoBehaviour
{
    [SerializeField] private List<GameObject> initaAndEndCameras;
    [SerializeField] private List<GameObject> cameras;
    /// <summary>
    /// Counts the camera steps taken during play; it is reset to 0 when the intro hands over to
    /// gameplay.
    /// </summary>
    private int lastIndex;
    private const float WaitApresentationCamerasEnd = 2f;
    private const float WaitCameraInitial = 1f;
    private const float WaitPlayerEndWak = 0.5f;
   
    public void StartGame()
    {
        StartCoroutine(WaitApresentationCameras());
    }

    IEnumerator WaitApresentationCameras()
    {
        yield return new WaitForSeconds(1f);
        
        initaAndEndCameras[0].SetActive(false);
        initaAndEndCameras[1].SetActive(true);
        yield return new WaitForSeconds(WaitApresentationCamerasEnd);
        initaAndEndCameras[1].SetActive(false);
        initaAndEndCameras[3].SetActive(true);
        lastIndex = 0;
        StartCoroutine(WaitCameraInitialEnable());
    }

    IEnumerator WaitCameraInitialEnable()
    {
        yield return new WaitForSeconds(WaitCameraInitial);
        ((MiniGame1Manager)MiniGame1Manager.Instance).StartCount();
    }


    public void CameraToLocal(int currentIndex)
    {
        if(((MiniGame1Manager)MiniGame1Manager.Instance).GameEnded) return;
        
        StartCoroutine(WaitPlayerWalk(currentIndex));
    }

    IEnumerator WaitPlayerWalk(int currentIndex)
    {
        yield return new WaitForSeconds(WaitPlayerEndWak);
        if (((MiniGame1Manager)MiniGame1Manager.Instance).GameEnded) yield break;
        
        // Once every camera in the list has been stepped past, further calls change nothing.
        if(lastIndex >= cameras.Count) yield break;
        
        // The step count chooses the camera turned off, and the caller's index chooses the one
        // turned on.
        cameras[lastIndex].SetActive(false);
        lastIndex++;
        cameras[currentIndex].SetActive(true);
        
    }

    public void SendCameraToEnd()
    {
        StartCoroutine(WaitToSendCameraToEnd());
    }

    IEnumerator WaitToSendCameraToEnd()
    {
        yield return new WaitForSeconds(WaitPlayerEndWak);
        // Both lists are cleared first, so only index 2 of the intro/end list stays active.
        foreach (var cam in initaAndEndCameras)
        {
            cam.SetActive(false);
        }

        foreach (var cam in cameras)
        {
            cam.SetActive(false);
        }
        
        initaAndEndCameras[2].SetActive(true);
    }
}
