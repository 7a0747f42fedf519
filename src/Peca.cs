/*
 * Stores the Biome given to this object, which can also be set directly through the public field.
 */
using UnityEngine;

public class Peca : MonoBehaviour
{
    public Biome biome;

    public void SetBiome(Biome b)
    {
        biome = b;
    }
}
