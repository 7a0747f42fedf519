/*
 * Fills a TMP dropdown with six quality names and selects the current Unity quality level.
 * ChangeQuality applies the dropdown's value as the new quality level.
 */
using UnityEngine;

using System.Collections.Generic;
using TMPro;



public class Settings : MonoBehaviour
{
    public TMP_Dropdown dropdown;

    public void Start()
    {
        dropdown.ClearOptions();

        List<string> options = new List<string>();
        options.Add("Very Low");
        options.Add("Low");
        options.Add("Medium");
        options.Add("High");
        options.Add("Very High");
        options.Add("Ultra");
        dropdown.AddOptions(options);

        // Dropdown positions are used directly as quality level indices, so the list order must
        // match the project's quality levels.
        dropdown.value = QualitySettings.GetQualityLevel();
    }

    public void ChangeQuality(int quality)
    {
        QualitySettings.SetQualityLevel(dropdown.value);
    }
}
