/*
 * Runs a hexagon screen transition. Each Image in hexag is set to scale zero and its first child
 * is tinted with a random colour from TransitionsManager.colors. The hexagons are then grown and
 * faded in one after another, and one second after the last tween starts, the coroutine calls
 * EndShowTransitions with the load flag. The Out variants shrink and fade the hexagons and then
 * call EndShowTransitionsOut. The scale and fade-lines pairs differ only in the order their two
 * tweens are started.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class HexagonosTransitions : MonoBehaviour
{
    [SerializeField] private Image[] hexag;

    public void ScaleTransition(bool load)
    {

        // Every hexagon starts at scale zero; the integer Random.Range excludes its upper bound,
        // so the index stays below colors.Length.
        foreach (Image hex in hexag)
        {
            hex.transform.localScale = new Vector3(0, 0, 0);
            int colorRandom = Random.Range(0, TransitionsManager.Instance.colors.Length);
            hex.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[colorRandom];
        }
        StartCoroutine(ScaleCourotine(load));
    }
    IEnumerator ScaleCourotine(bool load)
    {
        foreach (Image hex in hexag)
        {
            hex.transform.DOScale(1f, 0.1f);
            hex.DOFade(1, 0.1f);
            // A tiny stagger between hexagons; a coroutine wait resumes no sooner than the next
            // frame, so the hexagons start one per frame.
            yield return new WaitForSeconds(0.001f);
        }

        // The one-second wait lets the 0.1 s tweens finish before the manager goes on.
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitions(load);
    }

    public void ScaleTransitionOut()
    {
        StartCoroutine(ScaleCourotineOut());
    }
    IEnumerator ScaleCourotineOut()
    {
        foreach (Image hex in hexag)
        {
            // The out pass starts from each hexagon's current scale and alpha, with no reset
            // first.
            hex.transform.DOScale(0f, 0.1f);
            hex.DOFade(0, 0.1f);
            yield return new WaitForSeconds(0.0001f);
        }

        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitionsOut();
    }

    public void HexFadeLines(bool load)
    {
        foreach (Image hex in hexag)
        {
            hex.transform.localScale = new Vector3(0, 0, 0);
            int colorRandom = Random.Range(0, TransitionsManager.Instance.colors.Length);
            hex.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[colorRandom];
        }
        StartCoroutine(FadeLinesCourotine(load));
    }
    IEnumerator FadeLinesCourotine(bool load)
    {
        foreach (Image hex in hexag)
        {
            // Same sequence as ScaleCourotine, except that the fade is started before the scale;
            // both tweens run together.
            hex.DOFade(1, 0.1f);
            hex.transform.DOScale(1f, 0.1f);
            yield return new WaitForSeconds(0.001f);
        }

        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitions(load);
    }

    public void HexFadeLinesOut()
    {
        StartCoroutine(FadeLinesCourotineOut());
    }

    IEnumerator FadeLinesCourotineOut()
    {
        foreach (Image hex in hexag)
        {
            hex.transform.DOScale(0f, 0.1f);
            hex.DOFade(0, 0.1f);
            yield return new WaitForSeconds(0.001f);
        }

        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitionsOut();
    }

}
