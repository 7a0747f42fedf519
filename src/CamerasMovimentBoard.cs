/*
 * Places the board camera from the slot layout, then after the tutorial tweens it to a fixed
 * viewpoint and starts the board's greeting and turn sequence. Both tweens use the duration chosen
 * in ReviceFinalPos, so if EndTutorial runs first the default of 1 second applies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DG.Tweening;
using PlayerAnimations;
using BoardController;

public class CamerasMovimentBoard : MonoBehaviour
{
    public static CamerasMovimentBoard Instance;

    [SerializeField] private Transform cam;
    [SerializeField] private Transform pos;

    private float dislocation = 1f;
    private Vector3 rot;

    void Awake()
    {
        Instance = this;
    }

    // Fiz isso pra nao precisar usar cinemachine
    public void ReviceFinalPos(List<Vector3> slotOffsetPositions)
    {
        // Picks the tween length by board size: 20 slots gives 2 s, 40 gives 3 s, 57 gives 3.5 s,
        // and 60 or more leaves the previous value.
        if (slotOffsetPositions.Count < 25)
        {
            dislocation = 2f;
        }
        else if (slotOffsetPositions.Count < 55)
        {
            dislocation = 3f;
        }
        else if (slotOffsetPositions.Count < 60)
        {
            dislocation = 3.5f;
        }
        // The camera sits 12.4 units left of the last slot at a fixed height and depth, and an
        // empty list throws here.
        cam.transform.position = new Vector3(slotOffsetPositions[slotOffsetPositions.Count - 1].x - 12.4f, 8.7f, -8.16f);
        cam.transform.eulerAngles = new Vector3(0, 45f, 0);
    }

    public void EndTutorial()
    {
        StartCoroutine(Wait());
    }

    void CallCourotine()
    {
        StartCoroutine(StartGame());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
        pos.position = new Vector3(0, 2.5f, -3.22f);
        rot = new Vector3(23, 25, 0);
        // Move and rotate share the duration, and only the move's completion schedules StartGame.
        cam.transform.DOLocalMove(pos.localPosition, dislocation).OnComplete(CallCourotine);
        cam.transform.DOLocalRotate(rot, dislocation);
    }

    IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0.5f);
        BoardManager.Instance.CharactersHello();
        yield return new WaitForSeconds(1.5f);
        BoardManager.Instance.StartTheCoroutine();
    }
}
