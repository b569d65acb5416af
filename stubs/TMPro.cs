// Stand-in for TextMeshPro (namespace TMPro): texts and the dropdown.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent
        {
            readonly List<Action<int>> listeners = new List<Action<int>>();
            public void AddListener(Action<int> call) => listeners.Add(call);
            internal void Invoke(int value)
            {
                foreach (var listener in listeners.ToList()) Engine.Guard(() => listener(value));
            }
        }

        public List<OptionData> options = new List<OptionData>();
        /// <summary>Shown while nothing is chosen; with it set, the value may be -1.</summary>
        public TMP_Text placeholder;
        [NonSerialized] public DropdownEvent onValueChanged = new DropdownEvent();
        public string captionText = "";
        int current;

        public int value
        {
            get => current;
            set
            {
                // Unlike TextMeshPro, whose value setter also refreshes the caption, this stub
                // leaves captionText as it was until RefreshShownValue is called.
                int clamped = Math.Max(placeholder != null ? -1 : 0, Math.Min(value, options.Count - 1));
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<OptionData> newOptions) => options.AddRange(newOptions);
        public void RefreshShownValue() =>
            captionText = current >= 0 && current < options.Count ? options[current].text : placeholder?.text ?? "";
    }
}
