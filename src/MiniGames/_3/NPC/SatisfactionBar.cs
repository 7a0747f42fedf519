/*
 * Shows a value on a slider and colours its fill from a gradient according to how full the slider
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiniGames._3.NPC
{
    public class SatisfactionBar : MonoBehaviour
    {

        [SerializeField] private Gradient gradient;
        [SerializeField] private Slider slider;
        [SerializeField] private Image fill;

        private void Start()
        {
            // Starts with the gradient's full-end colour, whatever the slider shows.
            fill.color = gradient.Evaluate(1f);
        }

        public void SetValue(float value)
        {
            slider.value = value;
            // normalizedValue maps the value between the slider's min and max onto 0 to 1; with a
            // range of 0 to 10 and a value of 5, the gradient is read at 0.5.
            fill.color = gradient.Evaluate(slider.normalizedValue);
        }

    }
}
