/*
 * Fires the Open trigger on both door animators together, using a trigger hash computed once and
 * shared.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class SchoolDoors : MonoBehaviour
{
    [SerializeField] private Animator doorR;
    [SerializeField] private Animator doorL;
    private static readonly int Open = Animator.StringToHash("Open");

    public void OpenDoors()
    {
        doorR.SetTrigger(Open);
        doorL.SetTrigger(Open);
    }
}
