/*
 * Scene singleton that owns the local player's Character. Instance finds and caches the component
 * on first access. Awake builds the default character through CharacterCreator and subscribes to
 * its name and customization events.
 */
using UnityEngine;

namespace Models
{
    public class Player : MonoBehaviour
    {
        private static Player instance;
        public static Player Instance {
            get {
                if (!instance)
                    instance = FindObjectOfType(typeof(Player)) as Player;
                return instance;
            }
        }
        
        public Character Character { get; private set; }
        
        void Awake()
        {
            // Character stays null until this Awake runs, so it may be null when read from another
            // component's Awake.
            Character = CharacterCreator.Instance.CreateDefault();
            Character.OnNameUpdate += Character_OnNameUpdate;
            Character.OnCustomizationUpdate += Character_OnCustomizationUpdate;
        }
        
        private void Character_OnNameUpdate()
        {
        }
        
        private void Character_OnCustomizationUpdate(Character.CustomizationType type, Character.Customization customization)
        {
        }
    }
}
