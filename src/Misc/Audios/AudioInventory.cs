/*
 * Holds the game's clips and wires them to the static AudioEvents delegates, so gameplay code can
 * trigger a sound by raising an event without holding any clip. Init points single clips at
 * AudioManager's PlaySound or PlayMusic, and points the horn and step events at methods that pick
 * a random clip from an array. The other public methods are called directly, for button clicks, a
 * caller-given clip, or the current minigame's music.
 */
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
        /// <summary>
        /// The random pickers below index these arrays, so each one needs at least one clip:
        /// Random.Range(0, 0) returns 0, and indexing an empty array throws.
        /// </summary>
        public AudioClip[] clicks;
        public AudioClip[] audioHorn;
        public AudioClip[] steps;
        public AudioClip audioPortal;
        public AudioClip door;
        
        
        [Header("Music")]
        public AudioClip musicMenu;
        
        
        [Header("Music")]
        public AudioClip characterMusic;

        /// <summary>
        /// Until this runs, the delegates keep whatever they held before, and a null delegate
        /// raised with ?.Invoke plays nothing.
        /// </summary>
        protected override void Init()
        {
            // Game events are raised as AudioEvents.X?.Invoke(); each plays its clip here through
            // AudioManager. Assigning rather than adding keeps one handler per event.
            AudioEvents.ChangeTurn = () => AudioManager.Instance.PlaySound(changeTurn);
            AudioEvents.CharacterMusic = () => AudioManager.Instance.PlayMusic(characterMusic);
            AudioEvents.ConfirmSound = () => AudioManager.Instance.PlaySound(confirmAudio);
            AudioEvents.Counter = () => AudioManager.Instance.PlaySound(counterAudio);
            AudioEvents.Door = () => AudioManager.Instance.PlaySound(door);
            AudioEvents.EnterNpc = () => AudioManager.Instance.PlaySound(enterNpc);
            AudioEvents.EspecialSlot = () => AudioManager.Instance.PlaySound(especialSlot);
            // These are method groups rather than fixed clips, so each raise of these events draws
            // a new random clip.
            AudioEvents.HornSound = PlayAudioHornRandom;
            AudioEvents.LooseSound = () => AudioManager.Instance.PlaySound(looseSound);
            AudioEvents.MenuMusic = () => AudioManager.Instance.PlayMusic(musicMenu);
            AudioEvents.PageFlip = () => AudioManager.Instance.PlaySound(pageFlipSound);
            AudioEvents.PauseSound = () => AudioManager.Instance.PlaySound(pauseSound);
            AudioEvents.Pop = () => AudioManager.Instance.PlaySound(pop);
            AudioEvents.Portal = () => AudioManager.Instance.PlaySound(audioPortal);
            AudioEvents.Right2Sound = () => AudioManager.Instance.PlaySound(right2Audio);
            AudioEvents.RightSound = () => AudioManager.Instance.PlaySound(rightAudio);
            AudioEvents.RollDice = () => AudioManager.Instance.PlaySound(rollDice);
            AudioEvents.Step = PlayStepsRandom;
            AudioEvents.WinnerIa = () => AudioManager.Instance.PlaySound(winnerIa);
            AudioEvents.WinnerPlayer = () => AudioManager.Instance.PlaySound(winnerPlayer);
            AudioEvents.WonSound = () => AudioManager.Instance.PlaySound(wonSound);
            AudioEvents.WrongSound = () => AudioManager.Instance.PlaySound(wrongAudio);
        }

        public void PlayAudioButtonsRandom()
        {
            // The integer Random.Range excludes its upper bound, so with three clicks the index is
            // 0, 1 or 2.
            AudioManager.Instance.PlaySound(clicks[Random.Range(0, clicks.Length)], 0.5f);
        }
        public void PlayStepsRandom()
        {
            // Steps play at 0.25, which is half the 0.5 used by clicks and horns.
            AudioManager.Instance.PlaySound(steps[Random.Range(0, steps.Length)], 0.25f);
        }
        
        public void PlayAudioHornRandom()
        {
            AudioManager.Instance.PlaySound(audioHorn[Random.Range(0, audioHorn.Length)], 0.5f);
        }

        /// <summary>
        /// Plays a caller-chosen clip at the same 0.5 volume as the random clicks.
        /// </summary>
        public void PlayAudioButtonsNotRandom(AudioClip clip)
        {
            AudioManager.Instance.PlaySound(clip, 0.5f);
        }
        
        
        /// <summary>
        /// Takes the music from the MiniGameManagerBase that the MonoSingleton accessor returns and
        /// replaces the current track through PlayMusic.
        /// </summary>
        public void PlayAudioMinigame()
        {
            AudioManager.Instance.PlayMusic(_Scripts.Singleton.MonoSingleton<MiniGameManagerBase>.Instance.miniGameMusic);
        }
    }
}
