/*
 * Shows a character's look under four parent transforms (hair, top, bottom, feet), enabling only
 * the child object whose name matches the chosen customization. Populate takes a Character and
 * shows its stored customizations. PreviewCustomization swaps the visible child and records the
 * choice in a pending dictionary without touching the Character. Save writes the pending choices
 * to the Character and empties the dictionary. Awake must run before Preview or Save, because it
 * creates the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;
using Models;
using static Models.Character;

/// <summary>
/// Responsible for showing the appearence of the character.
/// </summary>
public class CharacterCreator : MonoBehaviour
{
    [SerializeField] private Transform hairParent = null;
    [SerializeField] private Transform topClothParent = null;
    [SerializeField] private Transform bottomClothParent = null;
    [SerializeField] private Transform footParent = null;

    private Character character;
    /// <summary>
    /// Pending previewed choices, at most one per CustomizationType; a later preview of the same
    /// type replaces the earlier one.
    /// </summary>
    private Dictionary<CustomizationType, Customization> changes;

    void Awake()
    {
        changes = new Dictionary<CustomizationType, Customization>();
    }

    /// <summary>
    /// Populates the appropriate character customizations.
    /// </summary>
    public void Populate(Character character)
    {
        this.character = character;
        UpdateFromCharacter();
    }
    /// <summary>
    /// Update the appropriate character customizations.
    /// </summary>
    private void UpdateFromCharacter()
    {
        Customization hair = character.GetCustomization(CustomizationType.Hair);
        Customization top = character.GetCustomization(CustomizationType.TopCloth);
        Customization bottom = character.GetCustomization(CustomizationType.BottomCloth);
        Customization feet = character.GetCustomization(CustomizationType.Foot);

        UpdateCustomization(hair, hairParent);
        UpdateCustomization(top, topClothParent);
        UpdateCustomization(bottom, bottomClothParent);
        UpdateCustomization(feet, footParent);

        // Pending previews are dropped because the view now matches the character itself.
        changes.Clear();
    }

    private void UpdateCustomization(Customization customization, Transform parent)
    {
        // Every child is toggled: the one whose GameObject name equals GameObjectName is enabled
        // and all others are disabled. If no name matches, nothing under parent stays visible.
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject gameObject = parent.GetChild(i).gameObject;

            gameObject.SetActive(gameObject.name.Equals(customization.GameObjectName));
        }
    }

    /// <summary>
    /// Previews a customization without changing the 'Character' passed by;
    /// the changes are only applied on Save.
    /// </summary>
    public void PreviewCustomization(CustomizationType type, Customization customization)
    {
        // A type other than these four updates no visuals, but it is still recorded below.
        switch (type)
        {
            case CustomizationType.Hair:
                UpdateCustomization(customization, hairParent);
                break;
            case CustomizationType.TopCloth:
                UpdateCustomization(customization, topClothParent);
                break;
            case CustomizationType.BottomCloth:
                UpdateCustomization(customization, bottomClothParent);
                break;
            case CustomizationType.Foot:
                UpdateCustomization(customization, footParent);
                break;
        }

        // Insert-or-replace keeps one entry per type; calling Add alone would throw on a repeated
        // type.
        if(changes.ContainsKey(type))
        {
            changes[type] = customization;
        }
        else
        {
            changes.Add(type, customization);
        }
    }

    public void Save()
    {
        // Each pending entry is handed to SetCustomization in dictionary enumeration order.
        foreach (KeyValuePair<CustomizationType, Customization> entry in changes)
        {
            Customization current = entry.Value;

            character.SetCustomization(current);
        }

        // Cleared so that a second Save does not apply the same choices again.
        changes.Clear();
    }

}
