using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace CharacterCreationManager
{
    public class SaveSystem
    {
        public static void SavePlayer(CharacterCreation characterCreation)
        {
            // FileMode.Create overwrites the previous character.
            string path = Application.persistentDataPath + "/character.features";

            CharacterSaveData saveData = new CharacterSaveData(characterCreation);

            using (FileStream stream = new FileStream(path, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(saveData.IndexSkinTone);
                writer.Write(saveData.IndexHair);
                writer.Write(saveData.IndexClothTop);
                writer.Write(saveData.IndexClothBottom);
                writer.Write(saveData.IndexFoot);
                writer.Write(saveData.IndexEyes);
                writer.Write(saveData.IndexEyesbrowns);
                writer.Write(saveData.IndexHairColor);
                writer.Write(saveData.IndexClothTopColor);
                writer.Write(saveData.IndexClothBottomColor);
                writer.Write(saveData.IndexFootColor);
                writer.Write(saveData.IndexCapeColor);
                writer.Write(saveData.IndexGlassesColor);
                writer.Write(saveData.IfHaveCharacter);
                writer.Write(saveData.WithCape);
                writer.Write(saveData.WithGlasses);
                writer.Write(saveData.WithDress);
                writer.Write(saveData.WithOveralls);
            }
        }

        public static CharacterSaveData LoadCharacter()
        {
            string path = Application.persistentDataPath + "/character.features";

            if (File.Exists(path))
            {
                // CharacterSaveData has no constructor without a CharacterCreation, so the object is
                // made empty and filled in the order SavePlayer wrote it.
                CharacterSaveData data = (CharacterSaveData)RuntimeHelpers.GetUninitializedObject(typeof(CharacterSaveData));
                using (FileStream stream = new FileStream(path, FileMode.Open))
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    data.IndexSkinTone = reader.ReadInt32();
                    data.IndexHair = reader.ReadInt32();
                    data.IndexClothTop = reader.ReadInt32();
                    data.IndexClothBottom = reader.ReadInt32();
                    data.IndexFoot = reader.ReadInt32();
                    data.IndexEyes = reader.ReadInt32();
                    data.IndexEyesbrowns = reader.ReadInt32();
                    data.IndexHairColor = reader.ReadInt32();
                    data.IndexClothTopColor = reader.ReadInt32();
                    data.IndexClothBottomColor = reader.ReadInt32();
                    data.IndexFootColor = reader.ReadInt32();
                    data.IndexCapeColor = reader.ReadInt32();
                    data.IndexGlassesColor = reader.ReadInt32();
                    data.IfHaveCharacter = reader.ReadBoolean();
                    data.WithCape = reader.ReadBoolean();
                    data.WithGlasses = reader.ReadBoolean();
                    data.WithDress = reader.ReadBoolean();
                    data.WithOveralls = reader.ReadBoolean();
                }

                return data;
            }
            else
            {
                Debug.LogError("Save de personagem não encontrado em " + path);
                // Callers treat null as no character saved on this device.
                return null;
            }
        }
    }
}
