/*
 * Plays clips on two AudioSources, one kept for music and one for sound effects.
 */
using Zenbedor.UI;
using MiniGames;
using UnityEngine;

namespace Misc.Audios
{
    public class AudioManager : _Scripts.Singleton.SingletonNotDestroy<AudioManager>
    {
        [SerializeField] private AudioSource musicSource;
        [SerializeField] private AudioSource soundSource;

        /// <summary>
        /// Swapping the clip restarts playback from the beginning and replaces any track already
        /// playing.
        /// </summary>
        public void PlayMusic(AudioClip clip)
        {
            musicSource.clip = clip;
            musicSource.Play();

        }
        public void PlaySound(AudioClip clip, Vector3 pos, float vol = 0.5f)
        {
            soundSource.clip = clip;

            PlaySound(clip, vol);
        }
        /// <summary>
        /// PlayOneShot lets effects overlap instead of cutting each other off.
        /// </summary>
        public void PlaySound(AudioClip clip, float vol = 0.5f)
        { 
            soundSource.PlayOneShot(clip, vol);
        }
        
    }
}
