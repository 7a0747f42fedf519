// Stand-in for TextMeshPro (TMPro): texts and the dropdown hold their values.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        private int valueField;

        public int value
        {
            get => valueField;
            set
            {
                int clamped = Math.Clamp(value, 0, Math.Max(0, options.Count - 1));
                if (clamped == valueField) return;
                valueField = clamped;
                onValueChanged.Invoke(valueField);
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            valueField = 0;
        }

        public void AddOptions(List<string> newOptions)
        {
            foreach (var o in newOptions) options.Add(new OptionData(o));
        }
    }
}
