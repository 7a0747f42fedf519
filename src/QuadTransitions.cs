/*
 * Slides a set of quads back to their starting positions as a screen transition. Awake records
 * each quad's starting local position. QuadMove tints the quads with consecutive colours from
 * TransitionsManager.colors, starting at a random one, and rotates them to angleZ. It places each
 * quad at its matching locals point, shifted 1000 units left for non-zero angles, and then tweens
 * the quads back one by one. QuadOut moves them to the locals points while fading them out. Both
 * paths end by calling back TransitionsManager. quads and locals are indexed together, so locals
 * needs at least as many entries as quads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class QuadTransitions : MonoBehaviour
{
    [SerializeField]private Image[] quads;
    [SerializeField]private Transform[] locals;

    /// <summary>
    /// Indexed in step with quads; filled in Awake before any transition runs.
    /// </summary>
    List<Vector3> initialAndLastpos = new List<Vector3>();
    int firstColor;
    private void Awake()
    {
        initialAndLastpos.Clear();
        foreach (Image quad in quads)
        {
            initialAndLastpos.Add(quad.transform.localPosition);
        }   
    }

    void QuadMove(int angleZ, bool load)
    {
        firstColor = UnityEngine.Random.Range(0, TransitionsManager.Instance.colors.Length);
        int i = 0;
        foreach (Image quad in quads)
        {
            quad.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[firstColor];
            // The colour index wraps to 0 after the last colour. Example with 4 colours and a
            // start of 2: the quads get 2, 3, 0, 1.
            if (firstColor >= TransitionsManager.Instance.colors.Length - 1)
            {
                firstColor = 0;
            }
            else
            {
                firstColor++;
            }
            quad.transform.eulerAngles = new Vector3(0, 0, angleZ);
            // At angle 0 a quad starts exactly on its locals point; any other angle starts 1000
            // units further left on x.
            if (angleZ == 0)
            {
                quad.transform.GetComponent<RectTransform>().localPosition = locals[i].localPosition;
            }
            else
            {
                quad.transform.GetComponent<RectTransform>().localPosition = new Vector3(locals[i].localPosition.x - 1000f, locals[i].localPosition.y, locals[i].localPosition.z);
            }
            i++;
        }
        StartCoroutine(QuadMoveCourotine(load));
    }

    IEnumerator QuadMoveCourotine(bool load)
    {
        int index = 0;
        foreach (Image quad in quads)
        {
            // Each quad glides back to the position captured in Awake over 1 s, with 0.1 s between
            // starts.
            quad.transform.GetComponent<RectTransform>().DOLocalMove(initialAndLastpos[index], 1f);
            quad.DOFade(1, 0.1f);
            index++;
            yield return new WaitForSeconds(0.1f);
        }
       
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitions(load);
    }

    public void QuadOut()
    {
        StartCoroutine(QuadMoveOutCourotine());
    }

    IEnumerator QuadMoveOutCourotine()
    {
        int index = 0;
        foreach (Image quad in quads)
        {
            // The out pass targets the unshifted locals point while fading over 1 s.
            quad.transform.GetComponent<RectTransform>().DOLocalMove(locals[index].localPosition, 0.5f);
            index++;
            quad.DOFade(0, 1f);
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitionsOut();
    }

    public void QuadMoveAngle0Go(bool load)
    {
        QuadMove(0, load);
    }
    public void QuadMoveAngle35Go(bool load)
    {
        QuadMove(35, load);
    }
}
