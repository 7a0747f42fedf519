/*
 * Exposes the most recently awakened instance through a static field. Print activates cameraPrint
 * and calls Disable on the assigned AnimatorManagerBase.
 */
using PlayerAnimations;
using UnityEngine;

public class PrintController : MonoBehaviour
{
    public static PrintController instance;

    [SerializeField] private AnimatorManagerBase animatorManagerBase;
    [SerializeField] private GameObject cameraPrint;

    private void Awake()
    {
        instance = this;
    }

    public void Print()
    {
        cameraPrint.SetActive(true);
        animatorManagerBase.Disable();
    }
}
