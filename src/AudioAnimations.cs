/*
 * Passes animation calls on to the shared audio events, raising each only when it has subscribers.
 */
using Misc.Audios;
using UnityEngine;

public class AudioAnimations : MonoBehaviour
{
    [SerializeField] private bool NotPlayAudioStep;
    
    public void PlayAudio()
    { 
        AudioEvents.PageFlip?.Invoke();
    }
    
    public void PlayAudioCounter()
    {
        AudioEvents.Counter?.Invoke();
    }

    public void Step()
    {
        // When this Inspector flag is set, the step sound is skipped.
        if (NotPlayAudioStep) return;
        AudioEvents.Step?.Invoke();
    }
}
