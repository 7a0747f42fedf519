using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TrianglesTransition : MonoBehaviour
{
    /// <summary>
    /// Each triangle's index here pairs it with the same index in initialAndLastpos, which Awake
    /// fills in this order.
    /// </summary>
    [SerializeField] private Image[] triangles; // array of children in the parent object, set the triangles on the array in the inspector
    /// <summary>
    /// Needs at least six entries. Indices 0-2 serve triangles in the upper band and 3-5 those in
    /// the lower band.
    /// </summary>
    [SerializeField] private Transform[] locals; // 6 transforms to move the triangles as a parameter for Dotween in the function move down
    private List<Vector3> initialAndLastpos = new List<Vector3>(); // keep the positions of the triangles to be set AFTER the scene load. This array should have the same increasing order from locals, but represeting the DEFAULT position on the hierrarchy
    private bool entryOnce;

    void Awake()
    {
        // Positions are recorded once, before any tween moves the triangles. Every later pass
        // restores to these values.
        initialAndLastpos.Clear();
        
        foreach (var i in triangles)
        {
            initialAndLastpos.Add(i.transform.localPosition);
        }
    }

    /// <summary>
    /// Triangles start at scale zero on a random off-screen point, then move back to their recorded
    /// spot over 1 second.
    /// </summary>
    public void TriangleMoveGo(bool load) // animate the set of the transition scene (takes 1 second);
    {
        int randomlyaux;

        foreach (var i in triangles)
        {
            i.transform.localScale = new Vector3(0f, 0f, 0f);
            randomlyaux = UnityEngine.Random.Range(0, TransitionsManager.Instance.colors.Length);
            i.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[randomlyaux];
            // The -126 line splits triangles into an upper and a lower group. The integer
            // Random.Range excludes its max, so (0, 3) picks 0, 1 or 2.
            if (i.transform.GetComponent<RectTransform>().localPosition.y >= -126f)
            {
                i.transform.GetComponent<RectTransform>().localPosition = locals[UnityEngine.Random.Range(0, 3)].position;
            }
            else
            {
                i.transform.GetComponent<RectTransform>().localPosition = locals[UnityEngine.Random.Range(3, 6)].position;
                
            }
        }

        int aux = 0;
        
        foreach (var i in triangles)
        {
            // The aux counter keeps triangles[aux] paired with initialAndLastpos[aux].
            i.transform.GetComponent<RectTransform>().DOLocalMove(initialAndLastpos[aux], 1f);
            i.transform.DOScale(2f, 0.1f);
            i.DOFade(1f, 0.1f);
            aux++;
        }
        
        // The 1 second wait in EndShow matches the 1 second DOLocalMove above.
        StartCoroutine(EndShow(load));
    }
    
    IEnumerator EndShow(bool load)
    {
        yield return new WaitForSeconds(1f);
        TransitionsManager.Instance.EndShowTransitions(load); // animate at the end the callback from the transition class calling the main class

    }
    
    public void TriangleMoveOut() //calling from Transition class
    {

        foreach (var i in triangles)
        {
            if (i.transform.GetComponent<RectTransform>().localPosition.y >= -126f)
            {
                i.transform.GetComponent<RectTransform>().DOLocalMove(locals[UnityEngine.Random.Range(0, 3)].position, 0.8f);
            }
            else
            {
                i.transform.GetComponent<RectTransform>().DOLocalMove(locals[UnityEngine.Random.Range(3, 6)].position, 0.8f);

            }
            i.DOFade(0f, 0.8f);
            i.transform.GetChild(0).GetComponent<Image>().DOFade(0f, 0.8f);
        }
        // This runs right away, not after the 0.8 second tweens finish.
        TransitionsManager.Instance.EndShowTransitionsOut(); //send callback to the Transition class

    }
    
    //FADE
    
    public void TriangleFadeGo(bool load) //call from transition class
    {
        int aux = 0;
        int randomlyaux;

        foreach (var i in triangles)
        {
            i.transform.localScale = new Vector3(0f, 0f, 0f);
            // Fade has no move tween, so the position must be put back here.
            i.transform.GetComponent<RectTransform>().transform.localPosition = initialAndLastpos[aux]; //we have to set the locals again when we're using the fade because the system doesn't have as local to go
            aux++;
            randomlyaux = UnityEngine.Random.Range(0, TransitionsManager.Instance.colors.Length);
            i.transform.GetChild(0).GetComponent<Image>().color = TransitionsManager.Instance.colors[randomlyaux];
        }
        
        StartCoroutine(DoFade(1, 1f, load));
        
    }

    public void TriangleFadeOut() //callback from transition
    {
        StartCoroutine(DoFade(0, 0.5f, false));
    }

    /// <summary>
    /// A duration of exactly 1 marks entry and any other value marks exit. A 1 second exit would
    /// call EndShowTransitions instead.
    /// </summary>
    IEnumerator DoFade(int endValue, float duration, bool load)
    {
        //keep this duration at 1 only because we schedule the time execution on the transitionsmanager class
        
        foreach (var i in triangles)
        {
            i.transform.DOScale(2f, 0.1f);
            i.DOFade(endValue, duration);
            i.transform.GetChild(0).GetComponent<Image>().DOFade(endValue, duration);
            // Waits one frame per triangle, so each fade starts one frame after the one before.
            yield return null;
        }
        
        // The callback fires 1 second after the last fade starts, whatever the duration.
        yield return new WaitForSeconds(1f);

        if (duration == 1f) //load
        {
            TransitionsManager.Instance.EndShowTransitions(load);
        }
        else //exit!
        {
            TransitionsManager.Instance.EndShowTransitionsOut();
        }
    }
}
