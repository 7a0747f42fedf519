    using System.Collections;
using Zenbedor.UI;
using BoardController;
using Misc.Audios;
using UnityEngine;
using UnityEngine.UI;
using _Scripts.Singleton;

namespace UI.Popups 
{
    public class SemaphorePopup : Popup
    {
        /// <summary>
        /// classe usada para substituiras cores do semaforo primeiro randomizando
        /// </summary>
        CardType choosed; 

        [Header("Sprite aceso e apagado")]
        [SerializeField] SemaphoreSprites[] semaphoreSpritesList = new SemaphoreSprites[3];
    
        [SerializeField] Image[] semaphoreSpritesListImages = new Image[3];

        void OnEnable()
        {
            RandomizeSemaphore();
        }

        /// <summary>
        /// Random.Range with ints excludes the maximum, so 0 to 2 are chosen; CardType values and
        /// both arrays must line up with these three indices.
        /// </summary>
        private void RandomizeSemaphore()
        {
            //escolhendo randomicamente um semaforo
            choosed = (CardType)Random.Range(0, 3);
            StartCoroutine(SetSprite());
        }

        /// <summary>
        /// Coroutine para apagar todas as luzes do semaforo
        /// </summary>
        /// <returns></returns>
        private IEnumerator SetSprite()
        {
            // faz o semaforo piscar varias vezes antes de entrar no highlight;
            for (var j = 0; j < 6; j++)
            {
                for(var i = 0; i < semaphoreSpritesList.Length; i++)
                {
                    AudioEvents.Pop?.Invoke();
                    semaphoreSpritesListImages[i].sprite = semaphoreSpritesList[i].brightColor;
                    yield return new WaitForSeconds(0.15f);
                    semaphoreSpritesListImages[i].sprite = semaphoreSpritesList[i].shadowColor;
                }
            } 
            StartCoroutine(HighLight());
            
        }

        /// <summary>
        /// Coroutine para que a luz esccolhida se destaque no semaforo
        /// </summary>
        /// <returns></returns>
        IEnumerator HighLight()
        {
            semaphoreSpritesListImages[(int)choosed].sprite = semaphoreSpritesList[(int)choosed].brightColor;
            yield return new WaitForSeconds(0.5f);
            for (var i = 0;  i < 3; i++)
            {
                AudioEvents.Pop?.Invoke();
                semaphoreSpritesListImages[(int)choosed].sprite = semaphoreSpritesList[(int)choosed].shadowColor;
                yield return new WaitForSeconds(0.1f);
                semaphoreSpritesListImages[(int)choosed].sprite = semaphoreSpritesList[(int)choosed].brightColor;
                yield return new WaitForSeconds(0.1f);

            }
            yield return new WaitForSeconds(2f);
            BoardController.SemaphoreController.Instance.SetCard(choosed);
        }   
    
    }
}
