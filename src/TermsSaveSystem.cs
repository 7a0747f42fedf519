/*
 * Stores whether the terms were accepted as a single boolean in a binary file under
 * Application.persistentDataPath. TermsSaveData holds the flag. SaveTerm overwrites the file with
 * it, and LoadTerms reads it back or returns null when the file does not exist.
 */
using System.IO;
using UnityEngine;

[System.Serializable]
public class TermsSaveData
{
    public bool accepted;
    public TermsSaveData(TermsPopUp termsPopUp)
    {
        accepted = termsPopUp.accepted;
    }

    public TermsSaveData(bool accepted)
    {
        this.accepted = accepted;
    }
}
public class TermsSaveSystem
{
    public static void SaveTerm(TermsPopUp termsPopUp)
    {
        string path = Application.persistentDataPath + "/terms.features";

        TermsSaveData saveData = new TermsSaveData(termsPopUp);

        // FileMode.Create truncates any existing file, so the file ends up holding only the one
        // boolean written below.
        using (FileStream stream = new FileStream(path, FileMode.Create))
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            writer.Write(saveData.accepted);
        }
    }

    public static TermsSaveData LoadTerms()
    {
        string path = Application.persistentDataPath + "/terms.features";

        if (File.Exists(path))
        {
            Debug.Log("Path " + path);

            TermsSaveData data;
            using (FileStream stream = new FileStream(path, FileMode.Open))
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Reads the single boolean that SaveTerm writes; the two must keep the same
                // layout.
                data = new TermsSaveData(reader.ReadBoolean());
            }

            return data;
        }
        else
        {
            Debug.LogError("Save de Termo não encontrado em " + path);
            // A null result means no answer has been saved, and callers must handle it.
            return null;
        }
    }
}
