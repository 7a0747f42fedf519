using Zenbedor.UI;
using MiniGames;
using UnityEngine;

namespace Misc.Audios
{
    public class AudioInventory : _Scripts.Singleton.SingletonNotDestroy<AudioInventory>
    {
        [Header("Sfx")]
        public AudioClip confirmAudio;
        public AudioClip rightAudio;
        public AudioClip right2Audio;
        public AudioClip especialSlot;
        public AudioClip wrongAudio;
        public AudioClip wonSound;
        public AudioClip looseSound;
        public AudioClip changeTurn;
        public AudioClip pauseSound;
        public AudioClip pageFlipSound;
        public AudioClip counterAudio;
        public AudioClip rollDice;
        public AudioClip  winnerPlayer;
        public AudioClip enterNpc;
        public AudioClip pop;
        public AudioClip winnerIa;
        public AudioClip[] clicks;
        public AudioClip[] audioHorn;
        public AudioClip[] steps;
        public AudioClip audioPortal;
        public AudioClip door;
        
        
        [Header("Music")]
        public AudioClip musicMenu;
        
        
        [Header("Music")]
        public AudioClip characterMusic;

        public void PlayAudioButtonsRandom()
        {
            // The integer Random.Range excludes the max, so every clip can be picked. An empty
            // array throws.
            AudioManager.Instance.PlaySound(clicks[Random.Range(0, clicks.Length)], 0.5f);
        }
        public void PlayStepsRandom()
        {
            // Steps play at half the click volume (0.25 against 0.5).
            AudioManager.Instance.PlaySound(steps[Random.Range(0, steps.Length)], 0.25f);
        }
        
        public void PlayAudioHornRandom()
        {
            AudioManager.Instance.PlaySound(audioHorn[Random.Range(0, audioHorn.Length)], 0.5f);
        }

        /// <summary>
        /// Uses the same 0.5 volume as the random clicks.
        /// </summary>
        public void PlayAudioButtonsNotRandom(AudioClip clip)
        {
            AudioManager.Instance.PlaySound(clip, 0.5f);
        }
        
        
        public void PlayAudioMinigame()
        {
            // Plays the music of whichever MiniGameManagerBase singleton is current, replacing the
            // menu music on the shared source.
            AudioManager.Instance.PlayMusic(_Scripts.Singleton.MonoSingleton<MiniGameManagerBase>.Instance.miniGameMusic);
        }
    }
}
