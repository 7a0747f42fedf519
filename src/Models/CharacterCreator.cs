/*
 * Holds the inspector catalogues of customizations for each slot and builds Character instances
 * from them. Instance finds the scene's CharacterCreator on first use and caches it. Awake indexes
 * the four lists by slot. CreateDefault and CreateRandom read the lists directly, while
 * GetCustomizationsByType and GetCustomizationType go through the index, so they need Awake to
 * have run first.
 */
using System;
using System.Collections.Generic;
using Zenbedor;
using DefaultNamespace;
using UnityEngine;
using CustomizationType = Models.Character.CustomizationType;

namespace Models
{
	public class CharacterCreator : MonoBehaviour
	{
		private static CharacterCreator instance;
		public static CharacterCreator Instance {
			get {
				if (!instance)
					instance = FindObjectOfType(typeof(CharacterCreator)) as CharacterCreator;
				return instance;
			}
		}
		
		[SerializeField] private List<Character.Customization> hairs;
		[SerializeField] private List<Character.Customization> topCloths;
		[SerializeField] private List<Character.Customization> bottomCloths;
		[SerializeField] private List<Character.Customization> foots;
		
		private Dictionary<Character.CustomizationType, List<Character.Customization>> customizations;
		
		void Awake()
		{
			// The index holds the serialized lists themselves rather than copies of them.
			customizations = new Dictionary<CustomizationType, List<Character.Customization>>()
			{
				{CustomizationType.Hair, hairs},
				{CustomizationType.TopCloth, topCloths},
				{CustomizationType.BottomCloth, bottomCloths},
				{CustomizationType.Foot, foots},
			};
		}
		
		/// <summary>
		/// Each slot's default is element 0 of its list, so an empty list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public Character CreateDefault()
		{
			string name = "Nome do personagem padrão";
			Dictionary<CustomizationType, Character.Customization> customizations =
				new Dictionary<CustomizationType, Character.Customization>()
				{
					{CustomizationType.Hair, hairs[0]},
					{CustomizationType.TopCloth, topCloths[0]},
					{CustomizationType.BottomCloth, bottomCloths[0]},
					{CustomizationType.Foot, foots[0]},
				};
			return new Character(name, customizations);
		}
		
		public Character CreateRandom()
		{
			string name = "Nome do personagem aleatório";
			Dictionary<CustomizationType, Character.Customization> customizations =
				new Dictionary<CustomizationType, Character.Customization>()
				{
					{CustomizationType.Hair, hairs.GetRandom()},
					{CustomizationType.TopCloth, topCloths.GetRandom()},
					{CustomizationType.BottomCloth, bottomCloths.GetRandom()},
					{CustomizationType.Foot, foots.GetRandom()},
				};
			return new Character(name, customizations);
		}
		
		public List<Character.Customization> GetCustomizationsByType(CustomizationType type)
		{
			// Returns a copy, so callers can add or remove entries without changing the catalogue.
			return new List<Character.Customization>(this.customizations[type]);
		}
		
		public CustomizationType GetCustomizationType(Character.Customization customization)
		{
			foreach (var kvp in this.customizations)
			{
				// Customization does not override Equals, so Contains compares by reference and
				// only instances taken from these lists match. If one instance sits in two lists,
				// the first list enumerated wins.
				if (kvp.Value.Contains(customization))
					return kvp.Key;
			}
			throw new Exception("Customization not found");
		}
	}
}
