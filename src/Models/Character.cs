/*
 * Models a character as a name plus one customization per body slot, and raises an event when
 * either changes. Customization is an inspector-serializable pair of object name and icon.
 * SetCustomization asks CharacterCreator which slot a given customization belongs to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Models
{
    public class Character
    {
        private string name;
        private Dictionary<CustomizationType, Customization> customizations;

        public event Action OnNameUpdate;
        public event Action<CustomizationType, Customization> OnCustomizationUpdate;
        
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Assigning the same name raises no event.
                if (name == value)
                    return;
                name = value;
                OnNameUpdate?.Invoke();
            }
        }
        
        public Character(string name, Dictionary<CustomizationType, Customization> customizations)
        {
            this.name = name;
            // The dictionary is stored by reference, so the caller and this character share one
            // map.
            this.customizations = customizations;
        }

        public Customization GetCustomization(CustomizationType type)
        {
            // Throws KeyNotFoundException if the map has no entry for the slot.
            return customizations[type];
        }
        
        public void SetCustomization(Customization customization)
        {
            // Needs a CharacterCreator in the scene whose Awake has already run, and throws for a
            // customization that is in none of its lists. Unlike Name, the event fires even when
            // the value is unchanged.
            CustomizationType type = CharacterCreator.Instance.GetCustomizationType(customization);
            customizations[type] = customization;
            OnCustomizationUpdate?.Invoke(type, customization);
        }

        public enum CustomizationType
        {
            Hair,
            TopCloth,
            BottomCloth,
            Foot
        }

        [Serializable]
        public class Customization
        {
            [SerializeField] private string gameObjectName;
            [SerializeField] private Sprite icon;

            public string GameObjectName
            {
                get
                {
                    return gameObjectName;
                }
            }

            public Sprite Icon
            {
                get
                {
                    return icon;
                }
            }
        }
    }
}
