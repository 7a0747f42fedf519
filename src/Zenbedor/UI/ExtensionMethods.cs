/*
 * UI helpers: AddListener appends a new EventTrigger entry whose callback casts the event data to
 * PointerEventData before calling the listener, and SetText writes to the first Text found in a
 * button's children.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Zenbedor.UI
{
    public static class ExtensionMethods
    {

        public static void AddListener(this EventTrigger trigger, EventTriggerType eventType, Action<PointerEventData> listener)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = eventType;

            entry.callback.AddListener((data) =>
            {
                listener.Invoke((PointerEventData)data);
            });

            trigger.triggers.Add(entry);
        }
        
        public static void SetText(this Button button, string text)
        {
            button.GetComponentInChildren<Text>().text = text;
        }

    }

}
