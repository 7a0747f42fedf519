/*
 * Holds a serializable snapshot of a created character: the chosen index of each body part and
 * colour, whether a character exists, and which of four optional pieces are worn. The constructor
 * copies every value from a CharacterCreation once. The properties are plain get/set wrappers
 * around private fields.
 */
using UnityEngine;
using System;

namespace CharacterCreationManager
{
    [Serializable]
    public class CharacterSaveData
    {
        /// <summary>
        /// Plain ints that stay 0 until the constructor or a setter assigns them; nothing here
        /// checks their range.
        /// </summary>
        private int indexSkinTone, indexHair, indexClothTop, indexClothBottom, indexFoot, indexEyes, indexEyesbrowns,
            indexHairColor, indexClothTopColor, indexClothBottomColor, indexFootColor, indexCapeColor, indexGlassesColor;
        
        public int IndexSkinTone { get => indexSkinTone; set => indexSkinTone = value; }
        public int IndexHair { get => indexHair; set => indexHair = value; }
        public int IndexHairColor { get => indexHairColor; set => indexHairColor = value; }

        public int IndexClothTop { get => indexClothTop; set => indexClothTop = value; }
        public int IndexClothTopColor { get => indexClothTopColor; set => indexClothTopColor = value; }

        public int IndexClothBottom { get => indexClothBottom; set => indexClothBottom = value; }
        public int IndexClothBottomColor { get => indexClothBottomColor; set => indexClothBottomColor = value; }

        public int IndexFoot { get => indexFoot; set => indexFoot = value; }
        public int IndexFootColor { get => indexFootColor; set => indexFootColor = value; }
        public int IndexGlassesColor { get => indexGlassesColor; set => indexGlassesColor = value; }
        public int IndexCapeColor { get => indexCapeColor; set => indexCapeColor = value; }

        public int IndexEyes { get => indexEyes; set => indexEyes = value; }
        public int IndexEyesbrowns { get => indexEyesbrowns; set => indexEyesbrowns = value; }

        private bool ifHaveCharacter;
        public bool IfHaveCharacter { get => ifHaveCharacter; set => ifHaveCharacter = value; }

        private bool withCape;
        private bool withGlasses;
        private bool withDress;
        private bool withOveralls;

        public bool WithCape { get => withCape; set => withCape = value; }
        public bool WithGlasses { get => withGlasses; set => withGlasses = value; }
        public bool WithDress { get => withDress; set => withDress = value; }
        public bool WithOveralls { get => withOveralls; set => withOveralls = value; }

        /// <summary>
        /// Takes a snapshot: all copied values are ints and bools, so later changes on
        /// characterCreation do not reach this object. A null argument throws on the first read.
        /// </summary>
        public CharacterSaveData(CharacterCreation characterCreation)
        {

            IfHaveCharacter = characterCreation.HaveCharacter;

            IndexSkinTone = characterCreation.SaveIndexSkinTone;
            IndexHair = characterCreation.SaveIndexHair;
            IndexClothTop = characterCreation.SaveIndexClothTop;
            IndexClothBottom = characterCreation.SaveIndexClothBottom;
            IndexFoot = characterCreation.SaveIndexFoot;
            IndexEyes = characterCreation.SaveIndexEyes;
            // The source property is spelled SaveIndexEyebrown and the stored one IndexEyesbrowns,
            // so search for both spellings when tracing eyebrow data.
            IndexEyesbrowns = characterCreation.SaveIndexEyebrown;

            // Colour indices are kept apart from part indices, and there is no separate eyebrow
            // colour here.
            IndexHairColor = characterCreation.SaveIndexHairColor;
            IndexClothTopColor = characterCreation.SaveIndexClothTopColor;
            IndexClothBottomColor = characterCreation.SaveIndexClothBottomColor;
            IndexFootColor = characterCreation.SaveIndexFootColor;
            IndexCapeColor = characterCreation.SaveIndexCapeColor;
            IndexGlassesColor = characterCreation.SaveIndexGlassesColor;

            // Accessory flags are copied as they are; nothing here enforces that dress and
            // overalls exclude each other.
            WithCape = characterCreation.WithCape;
            WithGlasses = characterCreation.WithGlasses;
            WithDress = characterCreation.WithDress;
            WithOveralls = characterCreation.WithOveralls;
        }
    }
}
