/*
 * Toggles one audio mixer group between on and off from a settings button. Start copies the
 * matching flag from Manager.Instance into isOn and applies it to both the mixer and the icon.
 * ChangeSound flips isOn, applies it the same way and writes it back to Manager.Instance, so the
 * flag outlives this component.
 */
using Zenbedor.UI;
using Misc.Audios;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace DefaultNamespace
{
    public class Settings : MonoBehaviour
    {
        [SerializeField] private Sprite on, off;
        
        [SerializeField] private Image currentImage;

        private bool isOn;
        
        [SerializeField] private AudioMixer audioMixer;
        [SerializeField] private string volumeParameter;
        private float volume;
        private float musicVolume;

        private void Start()
        {
            // The exact string "audioMusic" selects the music flag, and every other parameter name
            // is treated as the sound effects flag.
            if (volumeParameter == "audioMusic")
            {
                isOn = Manager.Instance.isMusicOn;
                
                audioMixer.SetFloat(volumeParameter, Manager.Instance.isMusicOn ? volume : -80f);
                currentImage.sprite = Manager.Instance.isMusicOn ? on : off;
            }
            else
            {
                isOn = Manager.Instance.isSfxOn;
                
                audioMixer.SetFloat(volumeParameter, Manager.Instance.isSfxOn ? volume : -80f);
                currentImage.sprite = Manager.Instance.isSfxOn ? on : off;
            }
        }

        public void ChangeSound()
        {
            isOn = !isOn;
            audioMixer.SetFloat(volumeParameter, isOn ? volume : -80f);
            currentImage.sprite = isOn ? on : off;
            
            if (volumeParameter == "audioMusic")
            {
                Manager.Instance.isMusicOn = isOn;
            }
            else
            {
                Manager.Instance.isSfxOn = isOn;
            }
        }
    }
}
