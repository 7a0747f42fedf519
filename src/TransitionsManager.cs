/*
 * Singleton that plays one of eight screen transitions and reports their ends to SceneLoader.
 * StartTransition enables the chosen effect's root object, starts the effect and remembers its
 * type. When the in-animation finishes, the effect calls EndShowTransitions, which loads or
 * unloads through SceneLoader. OutTransition plays the reverse of the last type, and when that
 * ends, EndShowTransitionsOut waits a second and hides all effect roots. The inTransition flag
 * lets a newly started transition cancel that pending hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransitionsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys its own GameObject.
    /// </summary>
    public static TransitionsManager Instance;

    [SerializeField] private TrianglesTransition trianglesTransition;
    [SerializeField] private GameObject triangles;

    [SerializeField] private QuadTransitions quadTransition;
    [SerializeField] private GameObject quad;

    [SerializeField] private StarTransitions starTransition;
    [SerializeField] private GameObject star;

    [SerializeField] private HexagonosTransitions hexTransition;
    [SerializeField] private GameObject hexag;

    /// <summary>
    /// Remembered so that OutTransition can play the matching out animation.
    /// </summary>
    private TransitionsType.transitions lastType;

    public TransitionsType.transitions typeTest;

    /// <summary>
    /// Palette the effects draw tint colours from; it must hold at least one colour.
    /// </summary>
    public Color32[] colors;

    private bool inTransition;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void StartTransition(TransitionsType.transitions type, bool load)
    {
        // Setting inTransition first makes a pending WaitToOutFinish exit at its checks, so the
        // new effect is not hidden.
        inTransition = true;
        StopCoroutine(WaitToOutFinish());
        lastType = type;
        switch (type)
        {
            case TransitionsType.transitions.triangleMove:
                triangles.SetActive(true);
                trianglesTransition.TriangleMoveGo(load);
                break;
            case TransitionsType.transitions.triangleFade:
                triangles.SetActive(true);
                trianglesTransition.TriangleFadeGo(load);
                break;
            case TransitionsType.transitions.quadMoveAgle0:
                quad.SetActive(true);
                quadTransition.QuadMoveAngle0Go(load);
                break;
            case TransitionsType.transitions.quadMoveAngle35:
                quad.SetActive(true);
                quadTransition.QuadMoveAngle35Go(load);
                break;
            case TransitionsType.transitions.starScale:
                star.SetActive(true);
                starTransition.ScaleTransition(load);
                break;
            case TransitionsType.transitions.starFade:
                star.SetActive(true);
                starTransition.StarFadeLines(load);
                break;
            case TransitionsType.transitions.hexScale:
                hexag.SetActive(true);
                hexTransition.ScaleTransition(load);
                break;
            case TransitionsType.transitions.hexFade:
                hexag.SetActive(true);
                hexTransition.HexFadeLines(load);
                break;
        }
    }

    public void OutTransition()
    {
        inTransition = false;
        switch (lastType)
        {
            case TransitionsType.transitions.triangleMove:
                trianglesTransition.TriangleMoveOut();
                break;
            case TransitionsType.transitions.triangleFade:
                trianglesTransition.TriangleFadeOut();
                break;
            // Both quad variants share one out animation.
            case TransitionsType.transitions.quadMoveAgle0:
            case TransitionsType.transitions.quadMoveAngle35:
                quadTransition.QuadOut();
                break;
            case TransitionsType.transitions.starScale:
                starTransition.ScaleTransitionOut();
                break;
            case TransitionsType.transitions.starFade:
                starTransition.StarFadeLinesOut();
                break;
            case TransitionsType.transitions.hexScale:
                hexTransition.ScaleTransitionOut();
                break;
            case TransitionsType.transitions.hexFade:
                hexTransition.HexFadeLinesOut();
                break;
            default:
                break;
        }

    }

    public void EndShowTransitions(bool load)
    {
        // load true starts asynchronous loading; false starts unloading.
        if(load)
        {
            SceneLoader.Instance.StartCourotineLoadAscync();
        }
        else
        {
            SceneLoader.Instance.StartUnload();
        }
    }
    public void EndShowTransitionsOut()
    {
        // An out animation that ends while a new transition runs must not hide anything.
        if(inTransition)
        {
            return;
        }
        StartCoroutine(WaitToOutFinish());
    }
    IEnumerator WaitToOutFinish()
    {
        if (inTransition)
        {
            yield break;
        }
        yield return new WaitForSeconds(1f);
        // Checked again after the delay, because StartTransition may have run in the meantime.
        if (inTransition)
        {
            yield break;
        }
        // All four roots are disabled, whichever one was used.
        triangles.SetActive(false);
        quad.SetActive(false);
        star.SetActive(false);
        hexag.SetActive(false);
    }
}
