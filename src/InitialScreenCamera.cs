/*
 * Switches between two main cameras and a set of virtual cameras for the initial and character
 * screens, and collects the walk points placed under point.
 */
using System.Collections.Generic;
using UnityEngine;

public class InitialScreenCamera : MonoBehaviour
{
    public static InitialScreenCamera Instance;

    [SerializeField] private GameObject[] mainCameras;
    [SerializeField] private GameObject[] virtualCameras;

    [HideInInspector] public List<Transform> pointsToWalk;
    public Transform point;
    public bool[] hasPoint;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        // The list is rebuilt from point's direct children in hierarchy order, and hasPoint is a
        // parallel flag array of the same length, all false.
        pointsToWalk.Clear();
        for (int i = 0; i < point.childCount; i++)
        {
            pointsToWalk.Add(point.GetChild(i));
        }

        hasPoint = new bool[pointsToWalk.Count];
    }

    private void Start()
    {
        // On the initial screen the second main camera is on and only the first virtual camera is
        // active.
        mainCameras[0].SetActive(false);
        mainCameras[1].SetActive(true);

        foreach (var camera in virtualCameras)
        {
            camera.SetActive(false);
        }

        virtualCameras[0].SetActive(true);
    }

    public void ToCharacterScreen()
    {
        mainCameras[0].SetActive(true);
        mainCameras[1].SetActive(false);

        foreach (var camera in virtualCameras)
        {
            camera.SetActive(false);
        }
    }

    public void ToInitialScreen()
    {
        mainCameras[0].SetActive(false);
        mainCameras[1].SetActive(true);

        foreach (var camera in virtualCameras)
        {
            camera.SetActive(false);
        }

        // Returning also disables the Animator on that camera, which the Start path leaves
        // enabled.
        mainCameras[1].GetComponent<Animator>().enabled = false;
    }
}
