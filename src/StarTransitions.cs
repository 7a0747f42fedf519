/*
 * Runs a star screen transition. Each star is set to scale zero, tinted with a random palette
 * colour, and then grown and faded in with a short stagger. Afterwards the Image on this object is
 * faded in, and one second later EndShowTransitions is called. The Out variants shrink and fade
 * the stars and the background and then call EndShowTransitionsOut. The scale and fade-lines
 * variants differ in tween durations, and StarFadeLines also hides the background first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StarTransitions : MonoBehaviour
{
    [SerializeField]private Image[] stars;
    public void ScaleTransition(bool load)
    {
        
        foreach(Image star in stars)
        {
            star.transform.localScale = new Vector3(0,0,0);
            int colorRandom = Random.Range(0, TransitionsManager.Instance.colors.Length);
            star.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[colorRandom];
        }
        StartCoroutine(ScaleCourotine(load));
    }
    IEnumerator ScaleCourotine(bool load)
    {
        foreach (Image star in stars)
        {
            // Each star grows over 1 s but becomes opaque in 0.1 s, with 0.01 s between stars.
            star.transform.DOScale(1f, 1f);
            star.DOFade(1, 0.1f);
            yield return new WaitForSeconds(0.01f);
        }
        // The background fades in only after every star's tweens have started.
        GetComponent<Image>().DOFade(1f, 0.5f);
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitions(load);
    }

    public void ScaleTransitionOut()
    {
        StartCoroutine(ScaleCourotineOut());
    }
    IEnumerator ScaleCourotineOut()
    {
        foreach (Image star in stars)
        {
            // Stars shrink in 0.5 s but fade over 1 s, so they vanish through scale first.
            star.transform.DOScale(0f, 0.5f);
            star.DOFade(0, 1f);
            yield return new WaitForSeconds(0.001f);
        }
        GetComponent<Image>().DOFade(0, 0.5f);
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitionsOut();
    }

    public void StarFadeLines(bool load)
    {
        foreach (Image star in stars)
        {
            star.transform.localScale = new Vector3(0, 0, 0);
            int colorRandom = Random.Range(0, TransitionsManager.Instance.colors.Length);
            star.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[colorRandom];
        }
        // The background is made transparent almost at once, so that it can fade in again at the
        // end.
        GetComponent<Image>().DOFade(0f, 0.01f);
        StartCoroutine(FadeLinesCourotine(load));
    }
    IEnumerator FadeLinesCourotine(bool load)
    {
        foreach (Image star in stars)
        {
            star.transform.DOScale(1f, 0.5f);
            star.DOFade(1, 1f);
            yield return new WaitForSeconds(0.01f);
        }
        GetComponent<Image>().DOFade(1f, 0.5f);
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitions(load);
    }

    public void StarFadeLinesOut()
    {
        StartCoroutine(FadeLinesCourotineOut());
    }

    IEnumerator FadeLinesCourotineOut()
    {
        foreach (Image star in stars)
        {
            star.DOFade(0, 0.5f);
            star.transform.DOScale(0f, 0.5f);
            yield return new WaitForSeconds(0.01f);
        }
        GetComponent<Image>().DOFade(0, 0.5f);
        yield return new WaitForSeconds(1);
        TransitionsManager.Instance.EndShowTransitionsOut();
    }
}
